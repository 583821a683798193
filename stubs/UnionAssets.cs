// Stand-in for the UnionAssets.FLE namespace that RecordController imports; nothing of it is called.
// Compiled into Assembly-CSharp, since an empty namespace counts only inside its own compilation.
namespace UnionAssets.FLE {}
