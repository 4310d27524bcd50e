// Stand-ins for plug-in types that src's interfaces only name: empty.
namespace GoogleMobileAds.Api {
	public class AdSize { }
	public class AdRequest { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation { }
}
