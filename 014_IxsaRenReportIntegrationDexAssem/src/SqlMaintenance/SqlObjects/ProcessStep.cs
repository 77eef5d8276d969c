/*
 * Records one step of processing a SQL object. A step has a type, an object type and the message
 * shown while it runs, plus an outcome (status, messages, exception) that callers fill in
 * afterwards. Each step starts as OK with an empty status message.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    using System;
    using IxsaRen.ReportIntegration.DexAssembly.Extensions;

    public class ProcessStep
    {
        public ProcessStep(ProcessStepType processStepType, ObjectType objectType, String processingMessage)
        {
            // A null, empty or whitespace-only message throws ArgumentException before any
            // property is set.
            if (String.IsNullOrWhiteSpace(processingMessage))
            {
                throw new ArgumentException("processingMessage is null or empty", "processingMessage");
            }

            // Only SetObjectProperties steps are hidden, which ProcessSteps.ToString() uses to
            // leave them out of its listing by default.
            if (processStepType == ProcessStepType.SetObjectProperties)
            {
                this.Hidden = true;
            }

            // Name comes from the type's description, and both Name and Type are private-set. So
            // Name always matches TypeDescription.
            this.Name = processStepType.GetDescription();
            this.ObjectType = objectType;
            this.ProcessingMesage = processingMessage;
            this.Status = Status.OK;
            this.StatusMessage = String.Empty;
            this.Type = processStepType;
        }

        /// <summary>
        /// Gets or sets the detailed message associated with the process step.
        /// </summary>
        public String DetailMessage
        {
            get;
            set;
        }

        public Exception Exception
        {
            get;
            set;
        }

        public Boolean Hidden
        {
            get;
            private set;
        }

        public String Name
        {
            get;
            private set;
        }

        public ObjectType ObjectType
        {
            get;
            private set;
        }

        public String ProcessingMesage
        {
            get;
            private set;
        }

        public Status Status
        {
            get;
            set;
        }

        public String StatusMessage
        {
            get;
            set;
        }

        public ProcessStepType Type
        {
            get;
            private set;
        }

        public String TypeDescription
        {
            get
            {
                return this.Type.GetDescription();
            }
        }
    }
}
