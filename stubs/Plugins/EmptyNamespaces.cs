// Stand-in for the namespaces DG.Tweening (DOTween) and garnevel.analytics: imported by src/ but nothing in them is used.
namespace DG.Tweening
{
	internal class Unused
	{
	}
}

namespace garnevel.analytics
{
	internal class Unused
	{
	}
}
