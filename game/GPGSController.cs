using UnityEngine;

public class GPGSController : MonoBehaviour {
    /*
     * Call this function if you want to send the Score
     * - @param {val} Score
     */
    private void ReportScore(int val) {
        // Scores are dropped silently when the player is not signed in.
        if(Social.localUser.authenticated) {
            Social.ReportScore(val, "YOUR_LEADERBOARD_ID", delegate (bool success) {
            });
        }
    }
}
