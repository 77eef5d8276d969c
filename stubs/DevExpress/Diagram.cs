// Stand-in for the DevExpress diagram libraries (Diagram.Core and Xpf.Diagram), written from the calls in 002.
// The report designer's surface is built on them; WPF does not run here, so they carry only what 002 calls.
using System;
using System.Collections.Generic;
using System.Windows;


namespace DevExpress.Diagram.Core.Commands {
    static class NamespaceHolder { }
}

namespace DevExpress.Diagram.Core.Drawing {
    static class NamespaceHolder { }
}



namespace DevExpress.Diagram.Core.Internal {
    static class NamespaceHolder { }
}

namespace DevExpress.Diagram.Core.Layout {
    static class NamespaceHolder { }
}

namespace DevExpress.Diagram.Core.Layout.Native {
    static class NamespaceHolder { }
}

namespace DevExpress.Diagram.Core.Localization {
    static class NamespaceHolder { }
}


namespace DevExpress.Diagram.Core.Native.Localization {
    static class NamespaceHolder { }
}

namespace DevExpress.Diagram.Core.Native.Serialization {
    static class NamespaceHolder { }
}

namespace DevExpress.Diagram.Core.Serialization {
    static class NamespaceHolder { }
}


namespace DevExpress.Xpf.Diagram.ModelItemExtensions {
    static class NamespaceHolder { }
}

namespace DevExpress.Xpf.Diagram.Native {
    using DevExpress.Mvvm.DataAnnotations;
    public static class UseCollectionEditorAttributeFluentAPIExtension {
        public static ClassMetadataBuilder<T> UseCollectionEditor<T>(this ClassMetadataBuilder<T> builder) {
            builder.Add(string.Empty, new DevExpress.Diagram.Core.Native.UseCollectionEditorAttribute());
            return builder;
        }
    }
}

namespace DevExpress.Xpf.Diagram.Native.Behaviors {
    static class NamespaceHolder { }
}

namespace DevExpress.Xpf.Diagram.Native.Editors {
    static class NamespaceHolder { }
}

namespace DevExpress.Xpf.Diagram.Printing.Native {
    static class NamespaceHolder { }
}

namespace DevExpress.Xpf.Diagram.ServiceModel {
    static class NamespaceHolder { }
}

namespace DevExpress.Xpf.Diagram.Themes {
    static class NamespaceHolder { }
}

namespace DevExpress.Xpf.DiagramInternal {
    static class NamespaceHolder { }
}

