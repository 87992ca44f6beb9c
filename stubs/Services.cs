// Stand-ins for the ad services (ChartBoostAds, androidAdmob) and the leaderboard sign-in service
// (GameCenter): they show and submit nothing, and keep what they were last asked.
public class ChartBoostAds {
	public static ChartBoostAds instance = new ChartBoostAds();
	public string lastLocation;
	public void ShowChartBoostAds(string location) { lastLocation = location; }
}

public class androidAdmob {
	public static androidAdmob instance = new androidAdmob();
	public bool hidden;
	public void HideAdMob() { hidden = true; }
}

public class GameCenter {
	public static GameCenter instance = new GameCenter();
	public int submittedScore;
	public void SubmitScore(int score) { submittedScore = score; }
}
