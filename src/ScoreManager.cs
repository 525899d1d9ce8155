/*
 * Keeps a static running score for one level: Reset sets the level and zeroes the score, AddScore
 * adds a fixed amount per enemy type, and SubmitScore sends the total to that level's leaderboard.
 */
using UnityEngine;

[System.Serializable]
public class ScoreManager : MonoBehaviour {
  public static int currentLevel;
  public static int currentScore;

  static public void Reset(int level) {
    currentLevel = level;
    currentScore = 0;
  }

  /// <summary>
  /// Reports the score to the leaderboard of the current level.
  /// </summary>
  static public void SubmitScore()
  {
    // The leaderboard id comes from the level, so level 3 gives "level3"; the callback ignores
    // whether reporting succeeded.
    Social.ReportScore(currentScore, "level" + currentLevel, success => {});
  } 

  static public void AddScore(ScoreType type) {
    // A type with no case here leaves the score unchanged.
    switch(type) {
      case ScoreType.grunt:
      currentScore += 100;
      break;
      case ScoreType.elite:
      currentScore += 200;
      break;
      case ScoreType.spawner:
      currentScore += 300;
      break;
      case ScoreType.turret:
      currentScore += 150;
      break;
      case ScoreType.spiderTank:
      currentScore += 400;
      break;
      case ScoreType.laserTurret:
      currentScore += 200;
      break;
      case ScoreType.mine:
      currentScore += 50;
      break;
      case ScoreType.tube:
      currentScore += 50;
      break;
      case ScoreType.gatlingTurret:
      currentScore += 250;
      break;
      case ScoreType.boss:
      currentScore += 1000;
      break;
      case ScoreType.missileLauncher:
      currentScore += 150;
      break;
    }
  }
}
