/*
 * Checks a site name and five key segments against a GPRegistration.GPRegKey instance. The
 * constructor records whether they form a valid registration, the reason if they do not, and a
 * major version number. The remaining members read only that stored state and the same key object.
 * Every query returns false or zero unless the constructor found the registration valid.
 */
using System;

namespace IxsaRen.Common.Registration
{
    public class VerifyDynamicsRegistration
    {
        /// <summary>
        /// Filled only by the constructor; the property getters and IsModuleRegistered query it
        /// afterwards.
        /// </summary>
        GPRegistration.GPRegKey dynamicsRegistration;

        public VerifyDynamicsRegistration(string siteName, string[] registrationKeys)
        {
            dynamicsRegistration = new GPRegistration.GPRegKey();

            // Defaults set first so that each early return leaves the object invalid; SiteName is
            // not assigned on those paths and stays null.
            this.IsValid = false;
            this.FailureReason = string.Empty;

            // A whitespace-only name such as "   " also fails here, because Trim leaves it with
            // length zero.
            if (string.IsNullOrEmpty(siteName) || siteName.Trim().Length == 0)
            {
                this.FailureReason = "Site Name missing";
                return;
            }

            // Exactly five entries are required because each one is copied into one key segment
            // below.
            if (registrationKeys.Length != 5)
            {
                this.FailureReason = "Registration Keys array invalid size";
                return;
            }

            dynamicsRegistration.CompanyName = siteName;
            dynamicsRegistration.KeySeg1 = registrationKeys[0];
            dynamicsRegistration.KeySeg2 = registrationKeys[1];
            dynamicsRegistration.KeySeg3 = registrationKeys[2];
            dynamicsRegistration.KeySeg4 = registrationKeys[3];
            dynamicsRegistration.KeySeg5 = registrationKeys[4];

            if (dynamicsRegistration.IsValid())
            {
                this.IsValid = true;
                this.SiteName = dynamicsRegistration.CompanyName;

                // The first registered parameter wins, checked in the order 21 to 28 and then 30.
                // For example, if 21 is not registered but 22 is, VersionMajor becomes 7. If none
                // match, VersionMajor keeps its default of 0.
                if (dynamicsRegistration.IsParamRegistered(21))
                {
                    this.VersionMajor = 6;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(22))
                {
                    this.VersionMajor = 7;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(23))
                {
                    this.VersionMajor = 8;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(24))
                {
                    this.VersionMajor = 9;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(25))
                {
                    this.VersionMajor = 10;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(26))
                {
                    this.VersionMajor = 11;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(27))
                {
                    this.VersionMajor = 12;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(28))
                {
                    this.VersionMajor = 14;
                    return;
                }

                if (dynamicsRegistration.IsParamRegistered(30))
                {
                    this.VersionMajor = 16;
                    return;
                }
            }
            else
            {
                this.FailureReason = "Registration is invalid";
                this.IsValid = false;
                this.SiteName = string.Empty;
            }
        }

        public string FailureReason { get; private set; }
        public bool IsAdvancedManagement
        {
            get
            {
                // Key segments that failed validation are never queried; an invalid registration
                // reports no module.
                if (this.IsValid == false)
                    return false;

                return (dynamicsRegistration.IsModuleRegistered((short)IxsaRen.Common.Enums.DynamicsModules.AdvancedManagement));
            }
        }
        public bool IsValid { get; private set; }
        public int RegisteredUsers 
        {
            get
            {
                if (this.IsValid == true)
                {
                    // The count queried depends on the version found in the constructor; a
                    // VersionMajor of 0 takes the else branch.
                    if (this.VersionMajor >= 12)
                        return dynamicsRegistration.GetCount((short)IxsaRen.Common.Enums.DynamicsRegistrationCounts.ActiveUsersGP10);
                    else
                        return dynamicsRegistration.GetCount((short)IxsaRen.Common.Enums.DynamicsRegistrationCounts.SeatsGP7);
                }
                return 0;
            }
        }
        public string SiteName { get; private set; }
        public int VersionMajor { get; private set; }

        /// <summary>
        /// Lets callers test any module code, with the same invalid-registration guard as
        /// IsAdvancedManagement.
        /// </summary>
        public bool IsModuleRegistered(short module)
        {
            if (this.IsValid == false)
                return false;

            return dynamicsRegistration.IsModuleRegistered(module);
        }
    }
}
