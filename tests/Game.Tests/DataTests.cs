/*
 * Checks ProjectManager's scores, ranking, sound setting and cat names, each case starting from
 * TestHost.FreshData. Scores go in through SetRecentScore and are read back through the rank, the
 * ranking list, the encrypted save file and the ReportScore lines printed while signed in. Calling
 * Init again shows what survives in the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using Common;
using Library;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests
{
	public class DataTests
	{
		static readonly string Save = Application.persistentDataPath + "/save.data";
		static readonly string Config = Application.persistentDataPath + "/config.data";

		/// <summary>
		/// Key and IV handed to FileManager.LoadFromXml so the tests can read the encrypted files
		/// directly, without going through ProjectManager.
		/// </summary>
		const string Key = "ENCRYPT_KEY_HERE", Iv = "IV_HERE_";

		/// <summary>
		/// Each entry becomes its score followed by the first letter of its cat type, so a black
		/// cat at 60 reads 60b.
		/// </summary>
		static string Ranking(ProjectManager pm)
		{
			return string.Join(",", pm.GetRankingData().Select(r => r.score + r.catType.ToString().Substring(0, 1)));
		}

		/// <summary>
		/// Five white scores, 10 to 50, fill the table; rank is the 0-based place of the black
		/// score, or -1 when it falls below 10w. A tie at 30 goes in ahead of the old 30w, and the
		/// saved total is 150 plus the new score.
		/// </summary>
		[Theory]
		[InlineData(60, 0, "60b,50w,40w,30w,20w")]
		[InlineData(35, 2, "50w,40w,35b,30w,20w")]
		[InlineData(30, 2, "50w,40w,30b,30w,20w")]
		[InlineData(5, -1, "50w,40w,30w,20w,10w")]
		[InlineData(0, -1, "50w,40w,30w,20w,10w")]
		public void RankingInsert(int score, int rank, string ranking)
		{
			var pm = TestHost.FreshData();
			for (int s = 10; s <= 50; s += 10)
				pm.SetRecentScore(new ScoreData(s, Enums.CatTypes.white));
			pm.SetRecentScore(new ScoreData(score, Enums.CatTypes.black));
			Assert.Equal(rank, pm.GetRank());
			Assert.Equal(ranking, Ranking(pm));
			Assert.Equal(150 + score, FileManager.LoadFromXml<SaveData>(Save, Key, Iv).totalScore);
		}

		[Fact]
		public void TotalsAndReportsOnlyAboveZeroWhenSignedIn()
		{
			var pm = TestHost.FreshData();
			var user = (LocalPlayer)Social.localUser;
			try
			{
				user.authenticated = false;
				// Nothing prints while signed out, yet the 100 still counts, as the later total of
				// 150 shows.
				Assert.Equal("", TestHost.Said(() => pm.SetRecentScore(new ScoreData(100, Enums.CatTypes.white))));
				user.authenticated = true;
				Assert.Equal("", TestHost.Said(() => pm.SetRecentScore(new ScoreData(0, Enums.CatTypes.white))));
				// The zero score prints nothing and isn't counted as a play, so PlayTimes is 2.
				Assert.Equal("ReportScore TotalScore 150\nReportScore PlayTimes 2\nReportScore HighScoreAll 50\nReportScore HighScoreYellow 50\n",
					TestHost.Said(() => pm.SetRecentScore(new ScoreData(50, Enums.CatTypes.yellow))));
			}
			finally
			{
				user.authenticated = true;
			}
		}

		[Fact]
		public void DataReadBackFromEncryptedFiles()
		{
			var pm = TestHost.FreshData();
			Assert.True(pm.IsSoundEnable());
			pm.SetRecentScore(new ScoreData(1234567, Enums.CatTypes.black));
			// 1234567 is held to Consts.MAX_SCORE; Init then reloads both files, and the capped
			// score and the sound setting survive.
			Assert.Equal(Consts.MAX_SCORE, pm.GetRecentScore().score);
			pm.SetSoundEnable(false);
			pm.Init();
			Assert.Equal("999999b,0w,0w,0w,0w", Ranking(pm));
			Assert.False(pm.IsSoundEnable());
			// The XML element names don't appear in the raw text, so neither file is stored as
			// plain XML.
			Assert.DoesNotContain("SaveData", File.ReadAllText(Save));
			Assert.DoesNotContain("isSoundOn", File.ReadAllText(Config));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void MissingOrDamagedFileGetsDefaults(bool damaged)
		{
			var pm = TestHost.FreshData();
			pm.SetRecentScore(new ScoreData(300, Enums.CatTypes.black));
			pm.SetSoundEnable(false);
			foreach (var file in new[] { Save, Config })
			{
				if (damaged)
					File.WriteAllText(file, "broken");
				else
					File.Delete(file);
			}
			// Init falls back to defaults and writes them out, so both files read back with zero
			// scores and sound on.
			pm.Init();
			Assert.Equal("0w,0w,0w,0w,0w", Ranking(pm));
			Assert.True(pm.IsSoundEnable());
			Assert.Equal(0, FileManager.LoadFromXml<SaveData>(Save, Key, Iv).rankingData[0].score);
			Assert.True(FileManager.LoadFromXml<ConfigData>(Config, Key, Iv).isSoundOn);
		}

		[Theory]
		[InlineData(SystemLanguage.Japanese, "ミシェル")]
		[InlineData(SystemLanguage.French, "Michel")]
		public void CatNameByLanguage(SystemLanguage lang, string name)
		{
			Assert.Equal(name, TestHost.FreshData().GetCatName(Enums.CatTypes.black, lang));
		}
	}
}
