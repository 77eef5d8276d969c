// Stand-in for the ERP's registration-key library (GPRegistration.GPRegKey), which no registry serves.
// The key algorithm is the ERP maker's and is not here, so this stand-in accepts no key:
// IsValid always answers false and nothing counts as registered.
namespace GPRegistration
{
    public class GPRegKey
    {
        public string CompanyName { get; set; }
        public string KeySeg1 { get; set; }
        public string KeySeg2 { get; set; }
        public string KeySeg3 { get; set; }
        public string KeySeg4 { get; set; }
        public string KeySeg5 { get; set; }

        public bool IsValid() => false;

        public bool IsParamRegistered(int parameter) => false;

        public bool IsModuleRegistered(short module) => false;

        public int GetCount(short count) => 0;
    }
}
