/*
 * Wraps one boolean option and its caption for binding, and reports every change of Value to a
 * callback. The callback comes from the creator, so it decides what the flag changes.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    using System;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;

    [POCOViewModel]
    public class OptionViewModel {
        /// <summary>
        /// ViewModelSource makes Value raise notifications and call OnValueChanged, which a plain
        /// constructor call would not.
        /// </summary>
        public static OptionViewModel Create(Action<bool> valueChangedCallback, string description, bool originalValue) {
            return ViewModelSource.Create(() => new OptionViewModel(valueChangedCallback, description, originalValue));
        }
        protected OptionViewModel(Action<bool> valueChangedCallback, string description, bool originalValue) {
            // The callback is stored before Value is set, so it is already assigned if change
            // handling runs while the object is being built.
            this.valueChangedCallback = valueChangedCallback;
            this.description = description;
            this.Value = originalValue;
        }
        readonly Action<bool> valueChangedCallback;

        readonly string description;
        public string Description { get { return description; } }
        public virtual bool Value { get; set; }
        protected void OnValueChanged() {
            valueChangedCallback(Value);
        }
    }
}
