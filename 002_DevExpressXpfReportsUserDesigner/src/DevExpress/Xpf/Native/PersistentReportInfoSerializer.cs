/*
 * Converts a ReportInfo to and from a DataContract XML byte array that holds only its Key and
 * Name. Save and Load are symmetric, and an empty array stands for "no report info" in both
 * directions.
 */
using System.IO;
using System.Runtime.Serialization;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;

namespace DevExpress.Xpf.Native {
    class PersistentReportInfoSerializer {
        [DataContract]
        class SerializedReportInfo {
            [DataMember]
            public string Key { get; set; }
            [DataMember]
            public string Name { get; set; }
        }
        public ReportInfo Load(byte[] state) {
            // An empty array is the encoding Save produces for a null item, so it maps back to
            // null.
            if (state.Length == 0)
                return null;
            try {
                var serializer = new DataContractSerializer(typeof(SerializedReportInfo));
                using(var ms = new MemoryStream(state)) {
                    var serializedInfo = (SerializedReportInfo)serializer.ReadObject(ms);
                    // Restored infos are always built with false as the second constructor
                    // argument, whatever the saved item had.
                    return new ReportInfo(serializedInfo.Key, false) { Name = serializedInfo.Name };
                }
            } catch {
                // Any failure, such as malformed XML or a different root contract, gives null
                // instead of an exception.
                return null;
            }
        }
        public byte[] Save(ReportInfo item) {
            if (item == null) {
                // Encodes null as an empty array, which Load turns back into null.
                return new byte[0];
            }
            var serializer = new DataContractSerializer(typeof(SerializedReportInfo));
            using(var ms = new MemoryStream()) {
                serializer.WriteObject(ms, new SerializedReportInfo() { Key = item.Key, Name = item.Name});
                return ms.ToArray();
            }
        }
    }
}
