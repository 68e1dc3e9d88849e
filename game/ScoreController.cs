/*
 * Keeps the current score, the best score, the goal count and the multiplier, and updates the text
 * labels for score, best and gained points. Awake needs a "BestScore" object with a TextMesh.
 * BallController calls AddScore on each save and changes goals and scoreMultiplier directly.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ScoreController : UnityEngine.MonoBehaviour 
{
	public System.Int32 scoreMultiplier;
	public UnityEngine.TextMesh gainedScoreText;
	public System.Int32 goals;
	public System.Int32 best;
	private System.Int32 currentScore;
	private UnityEngine.TextMesh textMesh;
	private UnityEngine.TextMesh bestRecord;
	public ScoreController()
	{
		scoreMultiplier = 1;
	}

	public virtual void Awake()
	{
		textMesh = (UnityEngine.TextMesh)gameObject.GetComponent(typeof(UnityEngine.TextMesh));
		bestRecord = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("BestScore").GetComponent(typeof(UnityEngine.TextMesh));
	}

	public virtual void AddScore(System.Int32 amount)
	{
		// A multiplier of 0 counts as 1 for the total. For example, an amount of 1 with a
		// multiplier of 3 adds 3 and shows "+3".
		if(scoreMultiplier != 0)
		{
			currentScore += amount * scoreMultiplier;
		}
		else
		{
			currentScore += amount;
		}
		textMesh.text = currentScore.ToString();
		// Best follows the score upward during play.
		if(currentScore >= best)
		{
			best = currentScore;
		}
		bestRecord.text = "Best:" + best;
		gainedScoreText.text = "+" + amount * scoreMultiplier;
	}

	public virtual System.Int32 GetScore()
	{
		return currentScore;
	}

	/// <summary>
	/// Sets best from a stored value and refreshes its label.
	/// </summary>
	public virtual void SetBestRecord(System.Int32 val)
	{
		best = val;
		bestRecord.text = "Best:" + best;
	}

	public virtual System.Int32 GetBest()
	{
		return best;
	}

	public virtual void RecordBest()
	{
		UnityEngine.GameObject score = UnityEngine.GameObject.Find("BestScore");
		// Saving the best is left to whatever handles RecordBestScore on the BestScore object.
		score.SendMessage("RecordBestScore", best);
	}

	public virtual void Main()
	{
	}
}
