/*
 * Serializable state kept in the save file: RANK_NUM ranking slots, a running score total and a
 * play count. SetRankingData copies entries into the existing array, and Reset zeroes everything.
 */
using UnityEngine;


namespace Common
{
	public class SaveData
	{
		public ScoreData[]		rankingData;
		public int 				totalScore;
		public int 				playTimes;

		public SaveData()
		{
			rankingData = new ScoreData[Consts.RANK_NUM];
		}

		public ScoreData[] GetRankingData()
		{
			return rankingData;
		}

		public void SetRankingData(ScoreData[] newRank)
		{
			for(int i=0; i<rankingData.Length; i++)
			{
				// newRank must have at least rankingData.Length entries.
				rankingData[i] = newRank[i];
			}
		}

		public void AddTotalScore(int score)
		{
			totalScore += score;
		}

		public void IncrementPlayTimes()
		{
			playTimes ++;
		}

		public void Reset()
		{
			for(int i=0; i<rankingData.Length; i++)
			{
				rankingData[i].Reset();
			}
			totalScore = 0;
			playTimes = 0;
		}
	}
}
