namespace Common
{
	public class Enums
	{
		public Enums()
		{
		}

		/// <summary>
		/// Names must equal scene names; SceneBase.MoveSheen loads the scene by ToString().
		/// </summary>
		public enum Shenes
		{
			Initialize,
			Title,
			JumpGame,
			Ranking,
			CharSelect
		}

		//ネコの種類
		public enum CatTypes
		{
			white,
			black,
			yellow,
		}

		// グローバルランキング用
		public enum LeaderboardNames
		{
			/// <summary>
			/// Names are sent as leaderboard ids by GlobalData.SendGameCenter.
			/// </summary>
			HighScoreAll,
			HighScoreWhite,
			HighScoreBlack,
			HighScoreYellow,
			TotalScore,
			PlayTimes
		}
	}
}
