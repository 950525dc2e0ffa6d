// Part of the stand-in for the Unity engine: Die.cs only names this namespace in a using, and an
// empty namespace is seen only inside the assembly that declares it, so Assembly-CSharp compiles this.
namespace UnityEngineInternal { }
