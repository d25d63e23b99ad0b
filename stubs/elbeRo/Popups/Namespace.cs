// Replacement for the maker's framework (elbeRo): popups; src/ imports the namespace but uses nothing from it, so it holds only an anchor.
namespace elbeRo.Popups { internal static class NamespaceAnchor { } }
