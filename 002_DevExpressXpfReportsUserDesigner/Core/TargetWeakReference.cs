// A weak reference keyed by its target's identity, which 002's WrappersManager uses as a dictionary key but the
// copy lacks: two references are equal while they point at the same live object.
using System;
using System.Runtime.CompilerServices;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    sealed class TargetWeakReference : WeakReference {
        readonly int hashCode;
        public TargetWeakReference(object target) : base(target) { hashCode = RuntimeHelpers.GetHashCode(target); }
        public override int GetHashCode() { return hashCode; }
        public override bool Equals(object obj) {
            var other = obj as TargetWeakReference;
            if(other == null)
                return false;
            if(ReferenceEquals(this, other))
                return true;
            var target = Target;
            return target != null && ReferenceEquals(target, other.Target);
        }
    }
}
