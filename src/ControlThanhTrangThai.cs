/*
 * Drives a progress strip and a mode icon. setPhanTramQuangDuong moves the player icon up the
 * strip by a travelled fraction, and setupModeGame picks the mode icon's sprite.
 */
using UnityEngine;

public class ControlThanhTrangThai : MonoBehaviour {
    public tk2dSprite iconModeGame;
    public GameObject iconPlayer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setPhanTramQuangDuong(float tileDiDuoc)
    {
        // The fraction is clamped to 0..1, and passing 1 hides the whole strip. Example: 0.5 puts
        // the icon at y = 0.25 + 2.35 * 0.5 = 1.425.
        if (tileDiDuoc < 0)
        {
            tileDiDuoc = 0;
        }
        if (tileDiDuoc >1)
        {
            tileDiDuoc = 1;
            this.gameObject.SetActive(false);
        }
        iconPlayer.transform.localPosition = new Vector3(iconPlayer.transform.localPosition.x,0.25f+(2.35f * tileDiDuoc) , iconPlayer.transform.localPosition.z);
    }

    /// <summary>
    /// Sprites are chosen by index in the tk2d collection; any other mode leaves the icon
    /// unchanged.
    /// </summary>
    public void setupModeGame(CreateMapDuoiDat.MODEL_GAME modelGame)
    {
        if (modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME)
        {
            iconModeGame.SetSprite(24);
        }else if (modelGame==CreateMapDuoiDat.MODEL_GAME.COUNT_KILL)
        {
            iconModeGame.SetSprite(20);
        }else if (modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_TIME)
        {
            iconModeGame.SetSprite(22);
        }else if (modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_RANGE)
        {
            iconModeGame.SetSprite(21);
        }
        else if (modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_ITEM)
        {
            iconModeGame.SetSprite(25);
        }
    }
}
