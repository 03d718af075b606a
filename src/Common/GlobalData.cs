/*
 * Owns the save data (ranking, total score and play count) and the config data, loading both from
 * encrypted XML in the user data folder when constructed and writing them back through
 * FileManager. ScoreSaveAndHighScoreCheck inserts a new score into the ranking, updates the
 * totals, reports to the platform leaderboards when the user is signed in, and saves. The selected
 * cat type is kept only in memory. A file that throws while loading is deleted, and fresh defaults
 * are saved at once in its place.
 */
using System.IO;
using System.Xml.Serialization;
using Library;
using UnityEngine;

namespace Common
{
	public class GlobalData : Singleton<GlobalData>
	{
	    private readonly string CONFIG_FILE_FULL_PATH = Consts.USER_DATA_PATH + "/" + Consts.CONFIG_FILE_NAME;
		private static readonly string SAVE_FILE_FULL_PATH = Consts.USER_DATA_PATH + "/" + Consts.SAVE_FILE_NAME;

	    private const string ENCRIPT_KEY = "ENCRYPT_KEY_HERE";
        private const string ENCRIPT_IV = "IV_HERE_";

        public ConfigData	ConfigData;
        private SaveData	_saveData;
        private Enums.CatTypes _catType;

		/// <summary>
		/// Loads in the constructor, so creating an instance reads or creates both files.
		/// </summary>
		public GlobalData()
		{
			LoadFile();
			LoadConfigFile();
		}

		
		#region リザルト

		//現在のランクを取得
		public ScoreData[] GetRankingData()
		{
			return _saveData.GetRankingData();
		}

		//リザルトの保存
		public int ScoreSaveAndHighScoreCheck(ScoreData scoreData)
		{
			ScoreData[] nowData = GetRankingData();
			ScoreData[] newData = new ScoreData[Consts.RANK_NUM];

			// Scores of zero or less leave the totals and play count unchanged and are not
			// reported, but they still go through the ranking pass below.
			if(scoreData.score > 0)
			{
				_saveData.AddTotalScore(scoreData.score);
				_saveData.IncrementPlayTimes();
				SendGameCenter(scoreData);
			}

			// Walks from best to worst; the first entry the new score equals or beats gives up its
			// slot, the rest shift down one, and the last drops off. E.g. ranking 50,40,30,20,10
			// and score 35: index 2 matches, giving 50,40,35,30,20, and 2 is returned. A tie goes
			// ahead of the existing entry.
			for(int i=0; i<nowData.Length; i++)
			{
				newData[i] = nowData[i];

				//更新
				if(scoreData.score >= newData[i].score)
				{
					newData[i] = scoreData;
					for(int j=(i+1); j<newData.Length; j++)
					{
						newData[j] = nowData[j-1];
					}
					_saveData.SetRankingData(newData);
					
					SaveFile();
					return i;
				}
			}
			// Saves even when the score does not rank, so the total score and play count still
			// persist.
			SaveFile();

			return Consts.RANK_OUT;
		}

		#endregion


		#region セレクト

		public Enums.CatTypes GetSelectCatTypes()
		{
			return _catType;
		}

		public void SetCatTypes(Enums.CatTypes type)
		{
			_catType = type;
		}

		#endregion

		#region 外部メソッド

		public void Initialise()
		{
		}

		//セーブファイル保存
		public void SaveFile()
		{
			FileManager.SaveToXml<SaveData>(_saveData, SAVE_FILE_FULL_PATH,ENCRIPT_KEY, ENCRIPT_IV);
		}

		//設定ファイルの保存
		public void SaveConfigFile()
		{
			FileManager.SaveToXml<ConfigData>(ConfigData, CONFIG_FILE_FULL_PATH,ENCRIPT_KEY, ENCRIPT_IV);
		}

        //指定ファイルを削除
        public void DeleteFile(string path)
        {
            // The existence check means a missing file is simply skipped.
            if (File.Exists(path))
                FileManager.DeleteFile(path);
        }

		#endregion
		

		#region 内部メソッド

		//GameceterにレポートorScoreログを送信
		private void SendGameCenter(ScoreData score)
		{
			if(!Social.localUser.authenticated) return;
			if(score.score == 0) return;

			// Indexed by (int)catType, so this order must follow Enums.CatTypes: white, black,
			// yellow.
			Enums.LeaderboardNames[] EnemName = {
				Enums.LeaderboardNames.HighScoreWhite,
				Enums.LeaderboardNames.HighScoreBlack,
				Enums.LeaderboardNames.HighScoreYellow
			};
			// The enum names serve as leaderboard IDs. The totals already include this game,
			// because AddTotalScore and IncrementPlayTimes ran before this call.
			Social.ReportScore(_saveData.totalScore, Enums.LeaderboardNames.TotalScore.ToString(), (bool success)=>{return;});
			Social.ReportScore(_saveData.playTimes, Enums.LeaderboardNames.PlayTimes.ToString(), (bool success)=>{return;});
			Social.ReportScore(score.score, Enums.LeaderboardNames.HighScoreAll.ToString(), (bool success)=>{return;});

			string key = EnemName[(int)score.catType].ToString();

			Social.ReportScore(score.score, key,(bool success)=>{return;});
		}

		private void LoadFile()
		{
			try
			{
				// A null result means no file exists; an exception is treated as a damaged file,
				// which the catch deletes and replaces.
				_saveData = FileManager.LoadFromXml<SaveData>(SAVE_FILE_FULL_PATH, ENCRIPT_KEY, ENCRIPT_IV);
				
				//ファイルがない
				if(_saveData == null)
				{
					_saveData = new SaveData();
					// Reset zeroes every ranking slot, so the ranking pass compares against five
					// scores of 0.
					_saveData.Reset();
					SaveFile();
				}
			}
			catch
			{
				DeleteFile(SAVE_FILE_FULL_PATH);
				
				_saveData = new SaveData();
				_saveData.Reset();
				SaveFile();
			}
		}

		private void LoadConfigFile()
		{
			try
			{
				// Follows the same load-or-recreate rule as LoadFile, but with no Reset call.
				ConfigData = FileManager.LoadFromXml<ConfigData>(CONFIG_FILE_FULL_PATH,ENCRIPT_KEY, ENCRIPT_IV);
				
				//ファイルがない
				if(ConfigData == null)
				{
					ConfigData = new ConfigData();
					SaveConfigFile();
				}
			}
			catch
			{
				DeleteFile(CONFIG_FILE_FULL_PATH);
				
				ConfigData = new ConfigData();
				SaveConfigFile();
			}
		}

		#endregion
	}
}
