// Stand-in for DevExpress MVVM (bindable objects, delegate commands, POCO view models, behaviors and the
// small null-safe helpers), written from the calls in 002. POCO view models are made with their own
// constructor call; no runtime subclass is generated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.DataAnnotations;

namespace DevExpress.Mvvm {
    public abstract class BindableBase : INotifyPropertyChanged {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public event PropertyChangedEventHandler PropertyChanged;
        public static string GetPropertyName<T>(Expression<Func<T>> expression) { return Native.ExpressionHelper.GetPropertyName(expression); }
        protected T GetProperty<T>(Expression<Func<T>> expression) {
            object value;
            return values.TryGetValue(GetPropertyName(expression), out value) ? (T)value : default(T);
        }
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value) {
            var name = GetPropertyName(expression);
            object old;
            if(values.TryGetValue(name, out old) && Equals(old, value))
                return false;
            values[name] = value;
            RaisePropertyChanged(name);
            return true;
        }
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action changedCallback) {
            var changed = SetProperty(expression, value);
            if(changed && changedCallback != null)
                changedCallback();
            return changed;
        }
        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression) {
            return SetProperty(ref storage, value, GetPropertyName(expression));
        }
        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression, Action changedCallback) {
            var changed = SetProperty(ref storage, value, GetPropertyName(expression));
            if(changed && changedCallback != null)
                changedCallback();
            return changed;
        }
        protected bool SetProperty<T>(ref T storage, T value, string propertyName) {
            if(EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) { RaisePropertyChanged(GetPropertyName(expression)); }
        protected void RaisePropertiesChanged<T1, T2>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2) {
            RaisePropertyChanged(expression1);
            RaisePropertyChanged(expression2);
        }
        protected void RaisePropertiesChanged<T1, T2, T3>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3) {
            RaisePropertiesChanged(expression1, expression2);
            RaisePropertyChanged(expression3);
        }
        protected void RaisePropertiesChanged(params string[] propertyNames) {
            foreach(var name in propertyNames)
                RaisePropertyChanged(name);
        }
    }
    public abstract class ViewModelBase : BindableBase, DevExpress.Mvvm.POCO.ISupportServices {
        /// <summary>The services the view registered for this view model.</summary>
        public IList<object> Services { get; } = new List<object>();
        protected T GetService<T>() where T : class { return DevExpress.Mvvm.POCO.POCOServiceExtensions.GetService<T>(this); }
    }

    public interface ICommand<T> : ICommand {
        void Execute(T param);
        bool CanExecute(T param);
    }
    public interface IDelegateCommand : ICommand {
        void RaiseCanExecuteChanged();
    }
    public class DelegateCommand<T> : IDelegateCommand, ICommand<T> {
        readonly Action<T> execute;
        readonly Func<T, bool> canExecute;
        public DelegateCommand(Action<T> execute) : this(execute, null) { }
        public DelegateCommand(Action<T> execute, bool useCommandManager) : this(execute, null, useCommandManager) { }
        /// <summary>
        /// useCommandManager is ignored in this stub, so CanExecuteChanged fires only when
        /// RaiseCanExecuteChanged is called; in DevExpress on WPF, a command built to use the
        /// command manager is also requeried on CommandManager.RequerySuggested.
        /// </summary>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute, bool? useCommandManager = null) {
            this.execute = execute;
            this.canExecute = canExecute;
        }
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(T param) { return canExecute == null || canExecute(param); }
        public void Execute(T param) {
            if(CanExecute(param))
                execute(param);
        }
        bool ICommand.CanExecute(object parameter) { return CanExecute(Convert(parameter)); }
        void ICommand.Execute(object parameter) { Execute(Convert(parameter)); }
        static T Convert(object parameter) { return parameter is T ? (T)parameter : default(T); }
        public void RaiseCanExecuteChanged() { CanExecuteChanged?.Invoke(this, EventArgs.Empty); }
    }
    public class DelegateCommand : DelegateCommand<object> {
        public DelegateCommand(Action execute) : this(execute, null) { }
        public DelegateCommand(Action execute, bool useCommandManager) : this(execute, null, useCommandManager) { }
        public DelegateCommand(Action execute, Func<bool> canExecute, bool? useCommandManager = null)
            : base(x => execute(), canExecute == null ? (Func<object, bool>)null : x => canExecute(), useCommandManager) { }
    }

    public interface IDialogService {
        MessageResult ShowDialog(MessageButton dialogButtons, string title, object viewModel);
    }
    public interface IOpenFileDialogService {
        string Filter { get; set; }
        /// <summary>The filter shown first (from 1).</summary>
        int FilterIndex { get; set; }
        string Title { get; set; }
        bool ShowDialog();
        string FileName { get; }
        /// <summary>The file picked; null when none was.</summary>
        System.IO.FileInfo File { get; }
    }
    public interface ISaveFileDialogService {
        string Filter { get; set; }
        string Title { get; set; }
        string DefaultFileName { get; set; }
        bool ShowDialog();
        string FileName { get; }
        /// <summary>The file chosen; null when none was.</summary>
        System.IO.FileInfo File { get; }
    }
}

namespace DevExpress.Mvvm.Native {
    public static partial class MayBe {
        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator) where TI : class where TR : class {
            return input == null ? null : evaluator(input);
        }
        public static TR Return<TI, TR>(this TI input, Func<TI, TR> evaluator, Func<TR> fallback) where TI : class {
            return input == null ? (fallback == null ? default(TR) : fallback()) : evaluator(input);
        }
        public static TI Do<TI>(this TI input, Action<TI> action) where TI : class {
            if(input != null)
                action(input);
            return input;
        }
        public static TI If<TI>(this TI input, Func<TI, bool> evaluator) where TI : class {
            return input != null && evaluator(input) ? input : null;
        }
    }
    public static partial class DictionaryExtensions {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
    public static class LinqExtensions {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) {
            foreach(var item in source)
                action(item);
        }
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action) {
            int i = 0;
            foreach(var item in source)
                action(item, i++);
        }
        public static IEnumerable<T> Yield<T>(this T item) { yield return item; }
        public static T[] YieldToArray<T>(this T item) { return new[] { item }; }
        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate) {
            int i = 0;
            foreach(var item in source) {
                if(predicate(item))
                    return i;
                i++;
            }
            return -1;
        }
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getItems) {
            foreach(var item in source) {
                yield return item;
                var children = getItems(item);
                if(children != null)
                    foreach(var child in children.Flatten(getItems))
                        yield return child;
            }
        }
        public static IEnumerable<T> Unfold<T>(this T seed, Func<T, T> next, Func<T, bool> stop) {
            for(var item = seed; !stop(item); item = next(item))
                yield return item;
        }
    }
    public interface IAttributeBuilderInternal<TBuilder> {
        void AddOrReplaceAttribute(Attribute attribute);
    }
    public static class ExpressionHelper {
        public static string GetPropertyName(LambdaExpression expression) {
            var body = expression.Body;
            if(body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            var member = body as MemberExpression;
            if(member == null)
                throw new ArgumentException("The expression is no property access.", "expression");
            return member.Member.Name;
        }
        public static string GetPropertyName<T>(Expression<Func<T>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression) { return GetPropertyName((LambdaExpression)expression); }
        /// <summary>The descriptor of the property the expression reads (x => x.Name).</summary>
        public static System.ComponentModel.PropertyDescriptor GetProperty<T, TProperty>(Expression<Func<T, TProperty>> expression) {
            return System.ComponentModel.TypeDescriptor.GetProperties(typeof(T))[GetPropertyName(expression)];
        }
    }
    public static class DelegateCommandFactory {
        public static DelegateCommand Create(Action execute) { return new DelegateCommand(execute); }
        public static DelegateCommand Create(Action execute, Func<bool> canExecute) { return new DelegateCommand(execute, canExecute); }
        public static DelegateCommand Create(Action execute, bool useCommandManager) { return new DelegateCommand(execute, useCommandManager); }
        public static DelegateCommand Create(Action execute, Func<bool> canExecute, bool useCommandManager) { return new DelegateCommand(execute, canExecute, useCommandManager); }
        public static DelegateCommand<T> Create<T>(Action<T> execute) { return new DelegateCommand<T>(execute); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute) { return new DelegateCommand<T>(execute, canExecute); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, bool useCommandManager) { return new DelegateCommand<T>(execute, useCommandManager); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute, bool useCommandManager) { return new DelegateCommand<T>(execute, canExecute, useCommandManager); }
    }
    public static class EmptyArray<T> {
        public static readonly T[] Instance = new T[0];
    }
}

namespace DevExpress.Mvvm.DataAnnotations {
    [AttributeUsage(AttributeTargets.Class)]
    public class POCOViewModelAttribute : Attribute {
        public bool ImplementIDataErrorInfo { get; set; }
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class BindablePropertyAttribute : Attribute {
        public BindablePropertyAttribute() : this(true) { }
        public BindablePropertyAttribute(bool isBindable) { IsBindable = isBindable; }
        public bool IsBindable { get; private set; }
        public string OnPropertyChangedMethodName { get; set; }
        public string OnPropertyChangingMethodName { get; set; }
    }
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute {
        public CommandAttribute() : this(true) { }
        public CommandAttribute(bool isCommand) { IsCommand = isCommand; }
        public bool IsCommand { get; private set; }
    }
}

namespace DevExpress.Mvvm.DataAnnotations {
    public interface IMetadataProvider<T> {
        void BuildMetadata(MetadataBuilder<T> builder);
    }
    // Collects the attributes and validation rules that a view model's BuildMetadata gives its members.
    public abstract class MetadataBuilderBase<T, TBuilder> where TBuilder : MetadataBuilderBase<T, TBuilder> {
        internal readonly Dictionary<string, List<Attribute>> Attributes = new Dictionary<string, List<Attribute>>();
        internal void Add(string member, Attribute attribute) {
            List<Attribute> list;
            if(!Attributes.TryGetValue(member, out list))
                Attributes[member] = list = new List<Attribute>();
            list.RemoveAll(a => a.GetType() == attribute.GetType());
            list.Add(attribute);
        }
        public IEnumerable<Attribute> GetAttributes(string member) {
            List<Attribute> list;
            return Attributes.TryGetValue(member ?? string.Empty, out list) ? list.ToArray() : new Attribute[0];
        }
    }
    public class ClassMetadataBuilder<T> : MetadataBuilderBase<T, ClassMetadataBuilder<T>>, Native.IAttributeBuilderInternal<ClassMetadataBuilder<T>> {
        internal readonly Dictionary<string, List<Func<T, object, string>>> Rules = new Dictionary<string, List<Func<T, object, string>>>();
        void Native.IAttributeBuilderInternal<ClassMetadataBuilder<T>>.AddOrReplaceAttribute(Attribute attribute) { Add(string.Empty, attribute); }
        public PropertyMetadataBuilder<T, TProperty> Property<TProperty>(Expression<Func<T, TProperty>> property) {
            return new PropertyMetadataBuilder<T, TProperty>(this, Native.ExpressionHelper.GetPropertyName(property));
        }
    }
    public class MetadataBuilder<T> : ClassMetadataBuilder<T> { }
    public interface IEnumMetadataProvider<T> where T : struct {
        void BuildMetadata(EnumMetadataBuilder<T> builder);
    }
    public class EnumMetadataBuilder<T> : ClassMetadataBuilder<T> where T : struct { }
    public class PropertyMetadataBuilderGeneric<T, TProperty, TBuilder> : Native.IAttributeBuilderInternal<TBuilder> where TBuilder : PropertyMetadataBuilderGeneric<T, TProperty, TBuilder> {
        internal readonly ClassMetadataBuilder<T> parent;
        internal readonly string name;
        internal PropertyMetadataBuilderGeneric(ClassMetadataBuilder<T> parent, string name) { this.parent = parent; this.name = name; }
        void Native.IAttributeBuilderInternal<TBuilder>.AddOrReplaceAttribute(Attribute attribute) { parent.Add(name, attribute); }
        internal TBuilder Add(Attribute attribute) {
            parent.Add(name, attribute);
            return (TBuilder)this;
        }
        public TBuilder Hidden() { return Add(new BrowsableAttribute(false)); }
        public TBuilder TypeConverter<TConverter>() where TConverter : System.ComponentModel.TypeConverter, new() { return Add(new TypeConverterAttribute(typeof(TConverter))); }
        public TBuilder NotAutoGenerated() { return Add(new DisplayAttribute { AutoGenerateField = false }); }
        public TBuilder MatchesRule(Func<TProperty, bool> isValid, Func<string> errorText = null) {
            return MatchesInstanceRule((value, owner) => isValid(value), errorText);
        }
        /// <summary>A rule whose error text is worked out from the refused value.</summary>
        public TBuilder MatchesRule(Func<TProperty, bool> isValid, Func<TProperty, string> errorText) {
            List<Func<T, object, string>> rules;
            if(!parent.Rules.TryGetValue(name, out rules))
                parent.Rules[name] = rules = new List<Func<T, object, string>>();
            rules.Add((owner, value) => isValid((TProperty)value) ? null : errorText((TProperty)value));
            return (TBuilder)this;
        }
        public TBuilder MatchesInstanceRule(Func<TProperty, T, bool> isValid, Func<string> errorText) {
            List<Func<T, object, string>> rules;
            if(!parent.Rules.TryGetValue(name, out rules))
                parent.Rules[name] = rules = new List<Func<T, object, string>>();
            rules.Add((owner, value) => isValid((TProperty)value, owner) ? null : errorText == null ? string.Format("The {0} value is not valid.", name) : errorText());
            return (TBuilder)this;
        }
        public ClassMetadataBuilder<T> EndProperty() { return parent; }
    }
    public class PropertyMetadataBuilder<T, TProperty> : PropertyMetadataBuilderGeneric<T, TProperty, PropertyMetadataBuilder<T, TProperty>> {
        internal PropertyMetadataBuilder(ClassMetadataBuilder<T> parent, string name) : base(parent, name) { }
    }
    // The property grid's editor for a type or a property, given as a template key.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class PropertyGridEditorAttribute : Attribute {
        public PropertyGridEditorAttribute() { }
        public PropertyGridEditorAttribute(object templateKey) { TemplateKey = templateKey; }
        public object TemplateKey { get; set; }
    }
    // The property grid edits a value of the type through a copy (the value is immutable).
    public class StoreAsCloneableAttribute : Attribute { }
    public static class PropertyGridMetadataExtensions {
        public static TBuilder PropertyGridEditor<T, TProperty, TBuilder>(this PropertyMetadataBuilderGeneric<T, TProperty, TBuilder> builder, object templateKey) where TBuilder : PropertyMetadataBuilderGeneric<T, TProperty, TBuilder> {
            return builder.Add(new PropertyGridEditorAttribute(templateKey));
        }
        public static TBuilder PropertyGridEditor<T, TBuilder>(this MetadataBuilderBase<T, TBuilder> builder, object templateKey) where TBuilder : MetadataBuilderBase<T, TBuilder> {
            builder.Add(string.Empty, new PropertyGridEditorAttribute(templateKey));
            return (TBuilder)builder;
        }
        public static ClassMetadataBuilder<T> StoreAsCloneable<T>(this ClassMetadataBuilder<T> builder) {
            builder.Add(string.Empty, new StoreAsCloneableAttribute());
            return builder;
        }

    }
}

namespace DevExpress.Mvvm.POCO {
    public static class ViewModelSource {
        /// <summary>
        /// This stub only compiles and runs the constructor call, so the object is of the declared
        /// type itself, whose virtual auto-properties raise no PropertyChanged and whose methods
        /// get no generated command properties. In DevExpress these come from the runtime subclass
        /// that ViewModelSource generates.
        /// </summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression) { return constructorExpression.Compile()(); }
        public static T Create<T>() where T : new() { return new T(); }
    }
    public static class POCOViewModelExtensions {
        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<T, TProperty>> expression) {
            Raise(viewModel, Native.ExpressionHelper.GetPropertyName(expression));
        }
        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<TProperty>> expression) {
            Raise(viewModel, Native.ExpressionHelper.GetPropertyName(expression));
        }
        public static void RaisePropertiesChanged<T>(this T viewModel) { Raise(viewModel, string.Empty); }
        /// <summary>
        /// In this stub the call looks up a RaisePropertyChanged(string) method on the object by
        /// reflection and silently does nothing when there is none. In DevExpress the call goes to
        /// the method of the generated POCO subclass.
        /// </summary>
        static void Raise(object viewModel, string name) {
            var raise = viewModel.GetType().GetMethod("RaisePropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(string) }, null);
            if(raise != null)
                raise.Invoke(viewModel, new object[] { name });
        }
    }
}

namespace DevExpress.Mvvm.UI.Interactivity {
    public abstract class Behavior : DependencyObject, System.ComponentModel.INotifyPropertyChanged {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); }
        public DependencyObject AssociatedObject { get; private set; }
        public bool IsAttached { get { return AssociatedObject != null; } }
        public void Attach(DependencyObject obj) {
            AssociatedObject = obj;
            OnAttached();
        }
        public void Detach() {
            OnDetaching();
            AssociatedObject = null;
        }
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
    }
    public abstract class Behavior<T> : Behavior where T : DependencyObject {
        public new T AssociatedObject { get { return (T)base.AssociatedObject; } }
    }
    public class BehaviorCollection : System.Collections.ObjectModel.ObservableCollection<Behavior> { }
    public static class Interaction {
        static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached("Behaviors", typeof(BehaviorCollection), typeof(Interaction));
        public static BehaviorCollection GetBehaviors(DependencyObject d) {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if(behaviors == null) {
                behaviors = new BehaviorCollection();
                behaviors.CollectionChanged += (s, e) => {
                    if(e.NewItems != null)
                        foreach(Behavior b in e.NewItems)
                            b.Attach(d);
                    if(e.OldItems != null)
                        foreach(Behavior b in e.OldItems)
                            b.Detach();
                };
                d.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI.Native {
    // Registers dependency properties of T from property expressions: d => d.Name registers "Name";
    // d => GetName(d) registers the attached "Name".
    public class DependencyPropertyRegistrator<T> {
        public static DependencyPropertyRegistrator<T> New() { return new DependencyPropertyRegistrator<T>(); }
        static string NameOf(LambdaExpression e) {
            var call = e.Body as MethodCallExpression;
            if(call != null)
                return call.Method.Name.StartsWith("Get") ? call.Method.Name.Substring(3) : call.Method.Name;
            return Mvvm.Native.ExpressionHelper.GetPropertyName(e);
        }
        static FrameworkPropertyMetadata Metadata<TOwner, TProp>(TProp defaultValue, Action<TOwner, DependencyPropertyChangedEventArgs> changed, FrameworkPropertyMetadataOptions options) {
            return new FrameworkPropertyMetadata(defaultValue, options, changed == null ? null : (PropertyChangedCallback)((d, e) => changed((TOwner)(object)d, e)));
        }
        static Action<TOwner, DependencyPropertyChangedEventArgs> Adapt<TOwner>(Action<TOwner> changed) {
            return changed == null ? null : (Action<TOwner, DependencyPropertyChangedEventArgs>)((d, e) => changed(d));
        }
        static Action<TOwner, DependencyPropertyChangedEventArgs> Adapt<TOwner, TProp>(Action<TOwner, TProp, TProp> changed) {
            return changed == null ? null : (Action<TOwner, DependencyPropertyChangedEventArgs>)((d, e) => changed(d, (TProp)e.OldValue, (TProp)e.NewValue));
        }

        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp) {
            return Register(property, out dp, default(TProp));
        }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return Register(property, out dp, defaultValue, (Action<T, DependencyPropertyChangedEventArgs>)null, frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, Action<T, TProp, TProp> changed, FrameworkPropertyMetadataOptions? frameworkOptions) {
            return Register(property, out dp, defaultValue, Adapt(changed), frameworkOptions ?? FrameworkPropertyMetadataOptions.None);
        }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, Action<T> changed, FrameworkPropertyMetadataOptions? frameworkOptions) {
            return Register(property, out dp, defaultValue, changed, frameworkOptions ?? FrameworkPropertyMetadataOptions.None);
        }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, Action<T> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return Register(property, out dp, defaultValue, Adapt(changed), frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, Action<T, TProp, TProp> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return Register(property, out dp, defaultValue, Adapt(changed), frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, TProp defaultValue, Action<T, DependencyPropertyChangedEventArgs> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            dp = DependencyProperty.Register(NameOf(property), typeof(TProp), typeof(T), Metadata(defaultValue, changed, frameworkOptions));
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey key, out DependencyProperty dp) {
            return RegisterReadOnly(property, out key, out dp, default(TProp));
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return RegisterReadOnly(property, out key, out dp, defaultValue, (Action<T, DependencyPropertyChangedEventArgs>)null, frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, Action<T> changed, FrameworkPropertyMetadataOptions? frameworkOptions) {
            return RegisterReadOnly(property, out key, out dp, defaultValue, changed, frameworkOptions ?? FrameworkPropertyMetadataOptions.None);
        }
        /// <summary>An attached read-only property whose getter takes the owner type (or one of its bases).</summary>
        public DependencyPropertyRegistrator<T> RegisterAttachedReadOnly<TProp>(Expression<Func<T, TProp>> getter, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            key = DependencyProperty.RegisterAttachedReadOnly(NameOf(getter), typeof(TProp), typeof(T), new FrameworkPropertyMetadata(defaultValue, frameworkOptions));
            dp = key.DependencyProperty;
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, Action<T> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return RegisterReadOnly(property, out key, out dp, defaultValue, Adapt(changed), frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, Action<T, TProp, TProp> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return RegisterReadOnly(property, out key, out dp, defaultValue, Adapt(changed), frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, Action<T, DependencyPropertyChangedEventArgs> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            key = DependencyProperty.RegisterReadOnly(NameOf(property), typeof(TProp), typeof(T), Metadata(defaultValue, changed, frameworkOptions));
            dp = key.DependencyProperty;
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterAttached<TProp>(Expression<Func<DependencyObject, TProp>> getter, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return RegisterAttached<DependencyObject, TProp>(getter, out dp, defaultValue, (Action<DependencyObject, DependencyPropertyChangedEventArgs>)null, frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterAttached<TProp>(Expression<Func<DependencyObject, TProp>> getter, out DependencyProperty dp, TProp defaultValue, Action<DependencyObject, DependencyPropertyChangedEventArgs> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return RegisterAttached<DependencyObject, TProp>(getter, out dp, defaultValue, changed, frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterAttached<TOwner, TProp>(Expression<Func<TOwner, TProp>> getter, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) where TOwner : DependencyObject {
            return RegisterAttached(getter, out dp, defaultValue, (Action<TOwner, DependencyPropertyChangedEventArgs>)null, frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterAttached<TOwner, TProp>(Expression<Func<TOwner, TProp>> getter, out DependencyProperty dp, TProp defaultValue, Action<TOwner, TProp, TProp> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) where TOwner : DependencyObject {
            return RegisterAttached(getter, out dp, defaultValue, Adapt(changed), frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterAttached<TOwner, TProp>(Expression<Func<TOwner, TProp>> getter, out DependencyProperty dp, TProp defaultValue, Action<TOwner, DependencyPropertyChangedEventArgs> changed, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) where TOwner : DependencyObject {
            dp = DependencyProperty.RegisterAttached(NameOf(getter), typeof(TProp), typeof(T), Metadata(defaultValue, changed, frameworkOptions));
            return this;
        }
        public DependencyPropertyRegistrator<T> RegisterAttachedReadOnly<TProp>(Expression<Func<DependencyObject, TProp>> getter, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) {
            return RegisterAttachedReadOnly<DependencyObject, TProp>(getter, out key, out dp, defaultValue, frameworkOptions);
        }
        public DependencyPropertyRegistrator<T> RegisterAttachedReadOnly<TOwner, TProp>(Expression<Func<TOwner, TProp>> getter, out DependencyPropertyKey key, out DependencyProperty dp, TProp defaultValue, FrameworkPropertyMetadataOptions frameworkOptions = FrameworkPropertyMetadataOptions.None) where TOwner : DependencyObject {
            key = DependencyProperty.RegisterAttachedReadOnly(NameOf(getter), typeof(TProp), typeof(T), Metadata<TOwner, TProp>(defaultValue, null, frameworkOptions));
            dp = key.DependencyProperty;
            return this;
        }
        public DependencyPropertyRegistrator<T> AddOwner<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty dp, DependencyProperty source, TProp defaultValue = default(TProp), Action<T, DependencyPropertyChangedEventArgs> changed = null) {
            dp = source.AddOwner(typeof(T), Metadata(defaultValue, changed, FrameworkPropertyMetadataOptions.None));
            return this;
        }
        public DependencyPropertyRegistrator<T> OverrideDefaultStyleKey() {
            ((DependencyProperty)typeof(FrameworkElement).GetField("DefaultStyleKeyProperty", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T)));
            return this;
        }
        public DependencyPropertyRegistrator<T> OverrideMetadata(DependencyProperty property, Action<T> changed) {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(property.DefaultMetadata.DefaultValue, (d, e) => { if(changed != null) changed((T)(object)d); }));
            return this;
        }
        /// <summary>New metadata with a changed callback (may be null) and a coerce callback.</summary>
        public DependencyPropertyRegistrator<T> OverrideMetadata<TProp>(DependencyProperty property, Action<T, TProp, TProp> changed, Func<T, TProp, TProp> coerce) {
            var metadata = new FrameworkPropertyMetadata();
            if(changed != null) metadata.PropertyChangedCallback = (d, e) => changed((T)(object)d, (TProp)e.OldValue, (TProp)e.NewValue);
            if(coerce != null) metadata.CoerceValueCallback = (d, v) => coerce((T)(object)d, (TProp)v);
            property.OverrideMetadata(typeof(T), metadata);
            return this;
        }
        /// <summary>The same, for a default value given as null (no type to infer).</summary>
        public DependencyPropertyRegistrator<T> OverrideMetadata(DependencyProperty property, object defaultValue, Action<T> changed, FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None) {
            return OverrideMetadata<object>(property, defaultValue, changed, options);
        }
        public DependencyPropertyRegistrator<T> OverrideMetadata<TProp>(DependencyProperty property, TProp defaultValue, Action<T> changed = null, FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None) {
            property.OverrideMetadata(typeof(T), Metadata(defaultValue, Adapt(changed), options));
            return this;
        }
    }
}

namespace DevExpress.Mvvm {
    public interface IDocumentOwner {
        void Close(IDocumentContent documentContent, bool force = true);
    }
    public interface IDocumentContent {
        IDocumentOwner DocumentOwner { get; set; }
        object Title { get; }
        void OnClose(System.ComponentModel.CancelEventArgs e);
        void OnDestroy();
    }
}
