/*
 * Constants shared across the game: storage folders, ranking size and sentinels, score and height
 * caps, file names, the share URL and hashtag, and cat names in two languages.
 */
using UnityEngine;

namespace Common
{
	public static class Consts
	{
		/// <summary>
		/// These are static readonly, not const, because Unity supplies the value at runtime; it is
		/// read once, when the class is first used.
		/// </summary>
		public static readonly string USER_DATA_PATH = Application.persistentDataPath;
		public static readonly string USER_CACHE_PATH = Application.temporaryCachePath;

		//ランクインのランク数
		public const int RANK_NUM = 5;
		/// <summary>
		/// ProjectManager stores this as the score when no recent score is held.
		/// </summary>
		public const int RECENT_SCORE_NOT_SET = -1;
		/// <summary>
		/// GlobalData.ScoreSaveAndHighScoreCheck returns this when the score does not reach the top
		/// RANK_NUM.
		/// </summary>
		public const int RANK_OUT = -1; //ランク外
		public const float MAX_HEIGHT = 99999.9f;
		/// <summary>
		/// ProjectManager.SetRecentScore clamps incoming scores to this value.
		/// </summary>
		public const int MAX_SCORE = 999999;

		public const string SAVE_FILE_NAME = "save.data";
		public const string CONFIG_FILE_NAME = "config.data";
		public const string TWEET_IMAGE_NAME = "result.png";
		public const string MANAGER_NAME = "_Manager";

		public const string APP_JUMP_URL = "http://apps.bralalio.example/jp/tool/jump/prj014.html";

		/// <summary>
		/// The order white, black, yellow matches Enums.CatTypes, which ProjectManager.GetCatName
		/// uses as the array index.
		/// </summary>
		public const string CAT_NAME_JP_WHITE = "デイジー";
		public const string CAT_NAME_JP_BLACK = "ミシェル";
		public const string CAT_NAME_JP_YELLOW = "にゃんぞう";

		public const string CAT_NAME_EN_WHITE = "Daisy";
		public const string CAT_NAME_EN_BLACK = "Michel";
		public const string CAT_NAME_EN_YELLOW = "Nyanzo";

		public const string SNS_TAG = "#KITTENS_JUMP";

	    public static class Tags
	    {
	        public const string PLAYER = "Player";
	    }
    }
}
