// Replacement for the maker's framework (elbeRo): store pages; src/ imports the namespace but uses nothing from it
// (PushNotificationManager opens the store page itself through Application.OpenURL), so it holds only an anchor.
namespace elbeRo.Platform.Store { internal static class NamespaceAnchor { } }
