// Replacement for the maker's framework (elbeRo): UI namespaces that src/ imports but uses nothing from; each holds only an anchor so the import resolves.
namespace elbeRo.UI.Attributes { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Control { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Desktop { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Dialogs { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Dialogs.Attributes { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Localization { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Minigames { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.Toasts { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.World { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.WorldSpace { internal static class NamespaceAnchor { } }
namespace elbeRo.UI.UGUI.Flash { internal static class NamespaceAnchor { } }
