/*
 * When the loading screen starts, it frees unused assets and then chooses the next scene from
 * saved PlayerPrefs flags. The flags are checked in order and the first match wins: tutorial step,
 * then ending flag, then stage progress.
 */
using UnityEngine;

//ローディング画面ステータス

public class LoadingAct_Lobby : MonoBehaviour {

	void Start () {
		Resources.UnloadUnusedAssets ();

		//まず最初のチュートリアルシーンに移る
		if (PlayerPrefs.GetInt ("tutorial", 0) == 1) {
			Application.LoadLevel("Lobby_title_first");

		//2回目以降、チュートリアルクリア直後
		//バトルを飛ばして次へ
		} else if (PlayerPrefs.GetInt ("tutorial", 0) == 2) {
			Application.LoadLevel("Lobby_title_first");

		//3回目以降
		//ハンターを元いた場所に戻す
		} else if (PlayerPrefs.GetInt ("tutorial", 0) == 3) {
			Application.LoadLevel("Lobby_first");

		//エンディング
		} else if (PlayerPrefs.GetInt ("Ending", 0) == 1) {

			// This runs only when tutorial is not 1, 2 or 3, so any unfinished tutorial step is
			// handled before the ending.
			Application.LoadLevel("Ending");

		//コハダ攻略済み
		} else if (PlayerPrefs.GetInt ("n_stage_id", 11) >= 111){

			//コハダ攻略直後
			if(PlayerPrefs.GetInt ("c_stage_id", 11) == 111 && PlayerPrefs.GetInt ("lobby2_flug", 0) == 1){
				Application.LoadLevel("Lobby2_first");

			//二回目以降
			} else {

				Application.LoadLevel("Lobby2");
			}

		//コハダ未達成
		} else{
			Application.LoadLevel("Lobby");
		}

	}
}
