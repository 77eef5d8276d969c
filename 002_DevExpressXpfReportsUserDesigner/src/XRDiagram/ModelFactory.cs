/*
 * Maps source objects to lazily created target models through per-type factory functions.
 * Subclasses call Register, often from the IModelRegistry instances passed to Initialize. GetModel
 * then resolves the nearest registered ancestor type of a source's runtime type, calls that
 * factory and passes the fresh model to the initialize callback. A separate per-source wrapper
 * records an IsNew flag through MarkAsNew and IsNew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public abstract class ModelFactory<TSourceBase, TTargetBase> where TSourceBase : class where TTargetBase : class
    {
        /// <summary>
        /// Runs on every model created in GetModel, receiving the new model and its source.
        /// </summary>
        private readonly Action<TTargetBase, TSourceBase> initialize;
        private readonly TypeTree<Func<TTargetBase>> modelFactories = new TypeTree<Func<TTargetBase>>();
        private readonly SourcePropertiesWrappersManager<TSourceBase, SourceProperties> sourcePropertiesManager = new SourcePropertiesWrappersManager<TSourceBase, SourceProperties>();
        private readonly WrappersManager<TSourceBase, TTargetBase> modelsManager = new WrappersManager<TSourceBase, TTargetBase>();

        protected ModelFactory(Action<TTargetBase, TSourceBase> initialize)
        {
            this.initialize = initialize;
        }

        /// <summary>
        /// Only registries that implement IModelRegistry for this exact factory type get to
        /// register into it; the rest are skipped.
        /// </summary>
        protected static void Initialize<TModelFactory>(TModelFactory factory, IEnumerable<IModelRegistry> modelRegistries)
        {
            foreach (var registry in modelRegistries.OfType<IModelRegistry<TModelFactory>>())
            {
                registry.Register(factory);
            }
        }
        public void Register<TSource>(Func<TTargetBase> createModelFunc) where TSource : TSourceBase
        {
            Register(typeof(TSource), createModelFunc);
        }
        public void Register(Type xrControlType, Func<TTargetBase> createModelFunc)
        {
            // Rejects types outside the TSourceBase hierarchy, so every key in modelFactories can
            // be matched by a source.
            if (!typeof(TSourceBase).IsAssignableFrom(xrControlType))
            {
                throw new ArgumentException("", "xrControlType");
            }
            modelFactories.TryAdd(xrControlType, createModelFunc);
        }
        public bool IsNew(TSourceBase source)
        {
            DevExpress.Utils.Guard.ArgumentNotNull(source, "source");
            // The wrapper factory starts IsNew as false. It reads true only after MarkAsNew, and
            // only if Wrap returns the same wrapper for the same source.
            return sourcePropertiesManager.Wrap(source, _ => new SourceProperties()).IsNew;
        }
        public void MarkAsNew(TSourceBase source)
        {
            DevExpress.Utils.Guard.ArgumentNotNull(source, "source");
            sourcePropertiesManager.Wrap(source, _ => new SourceProperties()).IsNew = true;
        }
        public TTargetBase GetModel(TSourceBase source)
        {
            return
                modelsManager.Wrap(
                    source,
                    control =>
                        {
                            // Single throws when no registered type is nearest to the control's
                            // runtime type, for example when none of its ancestors was registered.
                            var actionInitialize = modelFactories.Find(control.GetType()).Where(_ => _.IsNearest).Select(x => x.Value).Single();
                            var result = actionInitialize();
                            initialize(result, control);
                            return result;
                        });
        }

        class SourceProperties
        {
            public bool IsNew;
        }
    }
}
