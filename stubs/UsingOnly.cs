// Stand-in for plug-in namespaces the scripts only name in a `using` (no type of theirs is used)
namespace CnControls { }
namespace PathologicalGames { }
namespace GoogleMobileAds.Api { }
namespace UnionAssets.FLE { }
namespace DecalSystem { }
