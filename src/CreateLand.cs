/*
 * Builds and scrolls the ground of a side-scrolling level from a list of land descriptors.
 * CreateInfoLand fills arrLandInfoNew with a type and position for each piece. createInfoNextNew
 * drives the height as a random walk and requests house backgrounds on high flat runs.
 * createLandElementNew then turns the entries into prefabs in list order, using the countL cursor.
 * Start builds the first 13 pieces. Update removes pieces the camera has passed, and for each
 * removal it appends one built piece and one new descriptor, keeping the list ahead of the cursor.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateLand : MonoBehaviour {
	public Camera camera;
	private List<ItemLandInfo> arrLandInfoT = new List<ItemLandInfo>();
	private List<ItemLandInfo> arrLandInfoNew = new List<ItemLandInfo>();
	/// <summary>
	/// Length of the forced flat run that follows a background; 0 means no run is active.
	/// countNgangDuoi counts the flat pieces added during that run.
	/// </summary>
	private int ngangDuoiTiep = 0;
	private int countNgangDuoi = 0;
	/// <summary>
	/// Last background index (1 to 5), kept so the next pick differs from it.
	/// </summary>
	private int oldHome = 0;
	public CreateMapDuoiDat createMapDuoiDat;
    public ControlBgMap2 controlBgM2;

    /// <summary>
    /// wNew is the x where the next piece starts, and every piece advances it by 2.01. hNew is the
    /// next piece's height: it starts at the top level 4 and moves in steps of 0.74.
    /// </summary>
    private float wNew = 0f;
    private float hNew = 4f;

    /// <summary>
    /// curLandNew is the type of the last descriptor added; nextLandNew is the type being chosen
    /// for the next one.
    /// </summary>
    ItemLandInfo.TYPE_LAND_INFO curLandNew;
    ItemLandInfo.TYPE_LAND_INFO nextLandNew;

	void Start () {
		Resources.Load ("LandElement/Map2/Map2ElementLandNgangDuoi1");
		Resources.Load ("LandElement/Map2/Map2ElementLandLen1");
		Resources.Load ("LandElement/Map2/Map2ElementLandXuong1");
		Resources.Load ("LandElement/Map2/Map2ElementLandNgangTren1");
        // Descriptors must exist before any piece is built, because createLandElementNew reads
        // them by index.
        CreateInfoLand ();
        for (int e = 0; e < 13; e++) {
            createLandElementNew ();
        }
		// The field receives this same list object, so descriptors that Update appends later are
		// visible through it too.
		createMapDuoiDat.arrLandInfo = arrLandInfoNew;
    }
		
	void Update () {
		// A child counts as passed once its local x is more than 4 units left of the camera.
		// Obstacles from createVatCan are children too, so they are removed the same way and count
		// toward the limit of 13.
		for (int index = 0; index < transform.childCount; index++) {
			if (transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 4f) {
				Destroy (transform.GetChild (index).gameObject);
                if (transform.childCount < 13)
                {
                    createLandElementNew();
                    createInfoNextNew ();
                }
			}
		}
	}

	/// <summary>
	/// Index of the next descriptor to build; it advances once per built piece.
	/// </summary>
	int countL = 0;

	void CreateInfoLand(){
        // The descriptor count is half the map range plus 50. With rangeMap 100 that gives 50 + 50
        // = 100 entries, and the first 10 are forced flat as a starting platform.
        int numLand = (int)( ControlCreate.rangeMap/2)+50;
        for (int index = 0; index < numLand; index++) {
            if (index < 10) {
                createInfoNew (ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI);
            }else
                createInfoNextNew ();
        }
	}

    /// <summary>
    /// Records one piece of fixed size 2.01 by 0.95 at the current write position, makes it the
    /// current type and advances wNew by its width, so pieces abut without gaps.
    /// </summary>
    void createInfoNew(ItemLandInfo.TYPE_LAND_INFO type)
    {
        ItemLandInfo iteInfo = new ItemLandInfo ();
        iteInfo.typeInfo = type;
        iteInfo.positionLandX = wNew;
        iteInfo.positionLandY = hNew;
        iteInfo.width = 2.01f;
        iteInfo.height = 0.95f;
        arrLandInfoNew.Add (iteInfo);
        curLandNew = type;
        wNew += (iteInfo.width);
    }

	private int countLand = 0;

    void createLandElementNew()
    {
        ItemLandInfo.TYPE_LAND_INFO type = arrLandInfoNew [countL].typeInfo;
        float pX = arrLandInfoNew [countL].positionLandX;
        float pY = arrLandInfoNew [countL].positionLandY ;
        countL++;
        GameObject landElement = null;
        if (type == ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI) {
            landElement = Instantiate (Resources.Load ("LandElement/Map2/Map2ElementLandNgangDuoi1", typeof(GameObject))) as GameObject;
			// Only flat pieces are offered an obstacle, placed 1 unit into the piece.
			createVatCan (pX + 1f, pY);

			
		} else if (type == ItemLandInfo.TYPE_LAND_INFO.LEN) {
            landElement = Instantiate (Resources.Load ("LandElement/Map2/Map2ElementLandLen1", typeof(GameObject))) as GameObject;
		}else if (type == ItemLandInfo.TYPE_LAND_INFO.XUONG) {
            landElement = Instantiate (Resources.Load ("LandElement/Map2/Map2ElementLandXuong1", typeof(GameObject))) as GameObject;
		}
        landElement.transform.parent = transform;
        landElement.transform.localPosition = new Vector3(pX, pY, 0);

    }

	/// <summary>
	/// Places one piece directly at the write position without adding a descriptor, so countL and
	/// the list are unaffected. After a rising piece it first lifts hNew by 0.74 and lays a flat
	/// piece. Otherwise it steps down, unless hNew is below 1, in which case it lays a flat piece.
	/// </summary>
	public void createLandBoss()
	{
		if (curLandNew == ItemLandInfo.TYPE_LAND_INFO.LEN) {
            hNew += 0.74f;
            nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
        } else {
            nextLandNew = ItemLandInfo.TYPE_LAND_INFO.XUONG;
            if (hNew < 1) {
                nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
            }
		}
		GameObject landElement = null;
		if (nextLandNew == ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI) {
            landElement = Instantiate (Resources.Load ("LandElement/Map2/Map2ElementLandNgangDuoi1", typeof(GameObject))) as GameObject;
		} else if (nextLandNew == ItemLandInfo.TYPE_LAND_INFO.LEN) {
            landElement = Instantiate (Resources.Load ("LandElement/Map2/Map2ElementLandLen1", typeof(GameObject))) as GameObject;
		}else if (nextLandNew == ItemLandInfo.TYPE_LAND_INFO.XUONG) {
            // A descending piece sits at the lowered height, so the drop is applied before the
            // piece is placed.
            hNew-=(0.74f);
            landElement = Instantiate (Resources.Load ("LandElement/Map2/Map2ElementLandXuong1", typeof(GameObject))) as GameObject;
		}
        landElement.transform.parent = transform;
        landElement.transform.localPosition = new Vector3(wNew, hNew, 0);
        wNew += (2.01f);
	}

    /// <summary>
    /// A rising piece does not raise hNew itself; the 0.74 lift is applied when the following piece
    /// is chosen. A descending piece lowers hNew before it is recorded. Rising is refused at hNew 4
    /// or above and descending below 1, so from 4 the height falls through 3.26, 2.52, 1.78, 1.04
    /// and 0.30.
    /// </summary>
    void createInfoNextNew()
    {
        // Past rangeMap in END_GAME mode the ground is forced flat, which also completes any
        // pending rise.
        if (wNew >= ControlCreate.rangeMap && CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
            if (curLandNew == ItemLandInfo.TYPE_LAND_INFO.LEN) {
                hNew += 0.74f;
                nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
            } else {
                nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
            }
        }else	if (curLandNew == ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI) {
			int random = Random.Range (0, 3);
			// While a forced flat run is active, the random pick is overridden to flat.
			if (countNgangDuoi < (ngangDuoiTiep - 1))
				random = 0;
			if (random == 0) {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
			} else if (random == 1) {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.XUONG;
				if (hNew < 1) {
					nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
				}else 
					hNew-=0.74f;
			} else {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.LEN;
				if (hNew >= 4) {
					nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
				}
			}
		} else if (curLandNew == ItemLandInfo.TYPE_LAND_INFO.LEN) {
			int random = Random.Range (0, 2);
			hNew+=0.74f;
			if (random == 0) {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
			} else {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.LEN;
				if (hNew >= 4) {
					nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
				}
			}
		} else if (curLandNew == ItemLandInfo.TYPE_LAND_INFO.XUONG) {
			int random = Random.Range (0, 2);
			if (random == 0) {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
			} else {
				nextLandNew = ItemLandInfo.TYPE_LAND_INFO.XUONG;
				if (hNew < 1) {
					nextLandNew = ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
				}else 
					hNew-=0.74f;
			}
		} 
        createInfoNew(nextLandNew);
		// Worked example with ngangDuoiTiep 2: the background's piece leaves countNgangDuoi at 0.
		// The next call is forced flat and counts up to 1. The call after that picks freely and
		// resets both values. A run of 3 forces two extra flat pieces instead.
		if (curLandNew == ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI) 
		{
			if (countNgangDuoi < ngangDuoiTiep - 1) {	
				countNgangDuoi++;
			}else {
				ngangDuoiTiep = 0;
				countNgangDuoi = 0;
			}


			// A background is requested only at the top height with no run active. wNew - 2.01 is
			// the start x of the piece just recorded.
			if (ngangDuoiTiep == 0 && hNew >=4) {
				int home = 0;
				// Redraws until the index differs from the previous one, so the same background
				// never appears twice in a row.
				do {
					home = Random.Range (1, 6);
					} while (oldHome == home);
				oldHome = home;
                controlBgM2.createBg (wNew-2.01f, oldHome);
				if(oldHome==1)
					ngangDuoiTiep = 3;
				else
					ngangDuoiTiep = 2;
			} 
		}

    }


    void createVatCan(float pX, float pY)
    {
        if (pX >= ControlCreate.rangeMap && CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
            return;
        }
        // Every third eligible flat piece gets a 50% roll, then one of five prefabs with equal
        // chance. The obstacle is lifted 3 units above the piece and pulled slightly forward on z.
        countLand++;
        if (countLand == 3) {
            countLand = 0;
            int rate = Random.Range (0, 2);
            if (rate == 0)
            {
                GameObject vatCan = null;
                rate = Random.Range (0, 5);
                if (rate == 0)
                {
                    vatCan = Instantiate (Resources.Load ("VatCan/Barrier", typeof(GameObject))) as GameObject;
                }
                if (rate == 1)
                {
                    vatCan = Instantiate (Resources.Load ("VatCan/DenGT", typeof(GameObject))) as GameObject;
                }
                if (rate == 2)
                {
                    vatCan = Instantiate (Resources.Load ("VatCan/MayATM", typeof(GameObject))) as GameObject;
                }
                if (rate == 3)
                {
                    vatCan = Instantiate (Resources.Load ("VatCan/PoliceCar", typeof(GameObject))) as GameObject;
                }
                if (rate == 4)
                {
                    vatCan = Instantiate (Resources.Load ("VatCan/ThungRac", typeof(GameObject))) as GameObject;
                }
                vatCan.transform.parent = transform;
                vatCan.transform.localPosition = new Vector3(pX, pY + 3, -0.2f);
            }
        }
    }

    


  
}
