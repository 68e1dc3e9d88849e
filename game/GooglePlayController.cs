using UnityEngine;

public class GooglePlayController : MonoBehaviour {
    private void Start() {
        // Makes Play Games the Social.Active platform, which the cast in SignIn relies on.
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    /*
     * Call this function if you want to sign in and see the Leader Board
     */
    private void SignIn() {
        // The first call only signs in; the leaderboard opens on a later call.
        if(!Social.localUser.authenticated) {
            Social.localUser.Authenticate(delegate (bool success) {
            });
        } else {
            (Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
    }

    /*
     * Call this function if you want to send the Score
     * - @param {val} Score
     */
    private void ReportScore(int val) {                
        Social.ReportScore(val, "YOUR_LEADERBOARD_ID", delegate (bool success) {
            
        });        
    }
}
