/*
 * Tags a game object with a TYPE_VATTHE category plus an integer enemyLoai, and has no behavior of
 * its own.
 */
using UnityEngine;

public class MoTaVatThe : MonoBehaviour
{
    /// <summary>
    /// Defaults to Unknown until it is set in the inspector or by code.
    /// </summary>
    public TYPE_VATTHE scrollTypeVatThe = TYPE_VATTHE.Unknown;
    public int enemyLoai;
    public enum TYPE_VATTHE
    {
        Land,
        Player,
        AttackPlayer,
        AttackEnemy,
        Enemy,
        Boss_Enemy,
        AttackBossEnemy,
        Bay_min,
        Hom_sat,
        Cua_chan,
        Cot_set,
        ThangMay,
        Item_MuaBom,
        Boom_MuaBom,
		Coin,
        ItemModel,
		ThangCuonTien,
		ThangMayMap5,
        Unknown
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
