// Stand-in for the engine's standard image-effects package: EventHandler names the namespace, uses nothing in it.
namespace UnityStandardAssets.ImageEffects { }
