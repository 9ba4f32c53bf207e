/*
 * Holds the single HUD instance that other scripts reach through Instance. It shows score, coin
 * and gem text, a player HP bar and a boss heart bar, both drawn as tk2dClippedSprite widths, and
 * a combo animation that hides itself after it ends. Awake keeps the first instance and destroys
 * later copies, so Instance is null until an Awake has run. Coins are both displayed and written
 * back through GameSetting.
 */
using UnityEngine;

public class ControlUi : MonoBehaviour
{

    public tk2dClippedSprite spriteBar;
    Rect recBar;

    public tk2dClippedSprite spriteHp;
    Rect recHp;

    public tk2dTextMesh txtScore;
    public tk2dTextMesh txtLevel;
    public tk2dTextMesh txtLevelBoss;
    public tk2dTextMesh txtCoin;
    public tk2dTextMesh txtGem;
    private int score;
    private int coin;
    private float readHp;
    private int maxHp;
    //Boss
    public GameObject ProgressHeart;
    public tk2dSprite iconBoss;
    public int maxHeart;

    public SkeletonAnimation comboSpine;
    

    void Start()
    {

        // The boss bar starts full: the ClipRect width is a 0..1 fraction of the sprite.
        if (spriteBar != null)
        {
            recBar = spriteBar.ClipRect;
            recBar.width = 1;
            spriteBar.ClipRect = recBar;
        }

        if (spriteHp != null)
        {
            recHp = spriteHp.ClipRect;
            spriteHp.ClipRect = recHp;
            // The maximum comes from the health upgrade; setMaxHp can replace it later.
            maxHp = (int)ControlUpgrade.getHeathUpgrade();
            readHp = maxHp;
        }
        coin = GameSetting.getGold();
        txtGem.text = string.Empty + GameSetting.getGem();
        txtCoin.text = string.Empty + GameSetting.getGold();
    }


    public void setMaxHp(int maxHpVao)
    {
        maxHp = maxHpVao;
        readHp = maxHp;
    }

    public void setUpHeartBar(int maxHeart)
    {
        ProgressHeart.SetActive(true);
        this.maxHeart = maxHeart;
        // The boss icon is chosen by map index; other indices keep the previous sprite. The level
        // text always shows lvMap.
        if (CreateMapDuoiDat.indexMap1==1 || CreateMapDuoiDat.indexMap1==0)
        {
            iconBoss.SetSprite(4);
        }
        else if (CreateMapDuoiDat.indexMap1 == 2)
        {
            iconBoss.SetSprite(15);
        }
        else if (CreateMapDuoiDat.indexMap1 == 3)
        {
            iconBoss.SetSprite(16);
        }

        else if (CreateMapDuoiDat.indexMap1 == 4)
        {
            iconBoss.SetSprite(40);
        }
        else if (CreateMapDuoiDat.indexMap1 == 5)
        {
            iconBoss.SetSprite(41);
        }
        txtLevelBoss.text = string.Empty + CreateMapDuoiDat.lvMap;
    }
    public void setHeart(int curHeart)
    {
        // Example: 18 of 36 hearts clips the bar to width 0.5.
        recBar.width = (float)curHeart / maxHeart;
        spriteBar.ClipRect = recBar;
    }

    public void addScore(int addScore)
    {
        score += addScore;
        txtScore.text = score + string.Empty;
    }

    public void addCoin(int addCoin)
    {
        coin += addCoin;
        txtCoin.text = coin + string.Empty;
        // Every addCoin call saves the new running total as the stored gold.
        GameSetting.setGold(coin);
    }
    #region singleton
    static ControlUi instance;
    public static ControlUi Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }
    #endregion

    public void setHP(int hp)
    {
        if (hp < 0) hp = 0;
        readHp = hp;
        // The width is rounded up to the next 10%. Example: 47 of 100 gives phantram 47 and
        // haihang 7, so width is 0.47 + 0.1 - 0.07 = 0.5; exactly 40 stays at 0.4.
        int phantram =(int) (readHp / maxHp * 100);
        int haihang = phantram % 10;
        float tile = (phantram / 100f);
        if (haihang == 0)
        {
            recHp.width = tile;
        }
        else
        {
            recHp.width = tile + 0.1f - haihang * 0.01f;
        }
        spriteHp.ClipRect = recHp;
    }

    #region updateBar
    void updateHpBar()
    {
    }
    #endregion
    void Update()
    {
        if (comboSpine.state!=null)
        {
            // Once the combo animation has ended, the combo is hidden after one more second;
            // setCombo resets countTime.
            if (comboSpine.state.ToString().Equals(strEmpty))
            {
                countTime += Time.deltaTime;
                if (countTime>1)
                {
                    comboSpine.gameObject.SetActive(false);
                }
                
            }
        }
    }
    float countTime = 0;
    string strEmpty = "<none>";
    /// <summary>
    /// Combos of 2 to 10 play the animation named by that number with its sound; above 10, only
    /// sound 11 plays; below 2, nothing happens.
    /// </summary>
    public void setCombo(int combo)
    {
        if (combo >= 2 && combo <= 10)
        {
            SoundManager.Instance.killEnemy(combo);
            comboSpine.gameObject.SetActive(true);
            countTime = 0;
            comboSpine.state.SetAnimation(0, combo+ string.Empty, false);
        }else
        {
            if (combo > 10)
            {
                SoundManager.Instance.killEnemy(11);
            }
        }
    }
}
