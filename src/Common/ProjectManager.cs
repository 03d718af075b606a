/*
 * A game-wide holder built as a Library singleton: Init creates a GlobalData, and ranking, sound
 * and cat-selection calls pass through to it. It also keeps the latest score and its rank for
 * later screens, plus the cat names in Japanese and English. SetRecentScore clamps the score,
 * stores it, and has GlobalData rank and save it.
 */
using UnityEngine;
using Library;

namespace Common
{
	/// <summary>
	/// プロジェクトマネージャー
	/// ゲーム全体で共有したいデータの集約クラス
	/// </summary>
	public class ProjectManager : Library.Singleton<ProjectManager>
	{
		private GlobalData _global;
		
		private ScoreData _recentScore;
		/// <summary>
		/// Holds a rank index counted from 0, or RANK_OUT when the latest score did not place or
		/// was reset.
		/// </summary>
		private int _rankIn = Consts.RANK_OUT;

		private string[] _catNamesJp;
		private string[] _catNamesEn;

		public ProjectManager()
		{
			Init();
		}

		public void Init()
		{
			// ScoreData is a struct, so this sets the field in place; catType keeps its default
			// value.
			_recentScore .score = Consts.RECENT_SCORE_NOT_SET;
			// A new GlobalData rereads the save and config files, so calling Init again reloads
			// them and loses the in-memory cat selection.
			_global = new GlobalData();
			SetCatNames();
		}


	    public string GetCatName(Enums.CatTypes type, SystemLanguage lang)
	    {
	        // Every language other than Japanese gets the English names.
	        var names = _catNamesEn;

	        if (lang == SystemLanguage.Japanese) 
				names = _catNamesJp;

	        return names[(int) type];
	    }

		#region ランキング

		public ScoreData[] GetRankingData()
		{
			return _global.GetRankingData();
		}

		//ランクイン時は、順位が取得出来る。ランク外は-1になる
		public int GetRank()
		{
			return _rankIn;
		}

		public void SetRecentScore(ScoreData rankData)
		{
			// E.g. 1200000 is stored as 999999 before it is ranked.
			if(rankData.score >= Consts.MAX_SCORE)
				rankData.score = Consts.MAX_SCORE;

			_recentScore = rankData;
			_rankIn = _global.ScoreSaveAndHighScoreCheck(rankData);
			_recentScore.Log();
		}

		public ScoreData GetRecentScore()
		{
			return _recentScore;
		}

		public void ResetRecentScore()
		{
			_recentScore.score = Consts.RECENT_SCORE_NOT_SET;
			_rankIn = Consts.RANK_OUT;
		}

		#endregion

		#region サウンド

		public bool IsSoundEnable()
		{
			return _global.ConfigData.isSoundOn;
		}

		public void SetSoundEnable(bool val)
		{
			_global.ConfigData.SetSound(val);
			_global.SaveConfigFile();
		}

		#endregion

		#region セレクト

		public void SetSelectCatTypes(Enums.CatTypes type)
		{
			_global.SetCatTypes(type);
		}

		public Enums.CatTypes GetSelectCatTypes()
		{
			return _global.GetSelectCatTypes();
		}

		#endregion

		private void SetCatNames()
		{
			_catNamesJp = new string[]
			{
				Consts.CAT_NAME_JP_WHITE,
				Consts.CAT_NAME_JP_BLACK,
				Consts.CAT_NAME_JP_YELLOW
			};

			_catNamesEn = new string[]
			{
				Consts.CAT_NAME_EN_WHITE,
				Consts.CAT_NAME_EN_BLACK,
				Consts.CAT_NAME_EN_YELLOW
			};			
		}
	}
}
