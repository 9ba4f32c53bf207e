/*
 * Leaves a short trail of frozen after-images behind the player. Start builds three stripped
 * copies of the player and hands each one its own value (0.4, 0.6 or 0.8) through
 * BongPlayerControll.setMoBong. Calling setupBong opens a 0.25-second burst. During the burst,
 * Update calls ResetBong every 0.07 seconds, which places an image at the player and copies the
 * player's current Spine animation and time into it. stopBong ends the burst and hides every
 * image, and arrBong is the shared pool of three entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class LandBac : MonoBehaviour {
    public GameObject player;
    public List<GameObject> arrBong = new List<GameObject>();
    public Material bongM;
    public bool isAction = false;
    public float timeAction = 0.25f;
    public float countTimeAction;
    public float countSetChuyen;
    // Use this for initialization
    void Start () {
        arrBong.Add( cloneRenderer(player, 0.4f));
        arrBong.Add(cloneRenderer(player, 0.6f));
        arrBong.Add(cloneRenderer(player, 0.8f));
    }
    // Update is called once per frame
    void Update () {
        updateSetBong();
    }

    public void setupBong(){
        countTimeAction = 0;
        countSetChuyen = 0;
        isAction = true;
    }
    public void updateSetBong(){
        if(isAction){
            countTimeAction += Time.deltaTime;
            // The frame that ends the burst hides every image and spawns none.
            if(countTimeAction >= timeAction){
                stopBong();
                return;
            }

            countSetChuyen += Time.deltaTime;
            // Subtracting the step instead of zeroing keeps leftover time, so the spacing holds
            // under uneven frames: 0.08 s accumulated spawns once and carries 0.01 s. With
            // timeAction at 0.25, spawns fall near 0.07, 0.14 and 0.21 s.
            if(countSetChuyen >= 0.07f){
                setChuyen();
                countSetChuyen = countSetChuyen - 0.07f;
            }
        }
    }
    public void stopBong(){
        countTimeAction = 0;
        countSetChuyen = 0;
        isAction = false;
        for(int i = 0 ; i < arrBong.Count ; i ++){
            arrBong[i].SetActive(false);
        }
    }

    private void setChuyen(){
        ResetBong();
    }

    IEnumerator cloneBong(){
    

        yield return new WaitForSeconds (0.05f);
    }
    GameObject cloneRenderer(GameObject itemToDuplicate, float doMo)

    {
        
        // The copy sits 0.01 further along z than the player and is then stripped. Every child
        // object is destroyed, and every component except Transform, Renderer, MeshFilter and
        // SkeletonAnimation is removed.
        GameObject newObject = Instantiate(itemToDuplicate, new Vector3 (itemToDuplicate.transform.position.x,itemToDuplicate.transform.position.y,itemToDuplicate.transform.position.z + 0.01f), itemToDuplicate.transform.rotation);
        SkeletonAnimation ske = null;
        Transform[] arrTransformChild =newObject.GetComponentsInChildren<Transform>();
        foreach(Transform trans1 in arrTransformChild){
            if(trans1 != newObject.transform){
                Destroy(trans1.gameObject);}
        }
        Component[] arrCompo =newObject.GetComponents<Component>();
        foreach(Component compo2 in arrCompo){
            if(compo2 != newObject.GetComponent<Renderer>() && compo2 != newObject.transform){
                        if(compo2 != newObject.GetComponent<MeshFilter>() && compo2 != newObject.GetComponent<SkeletonAnimation>()){
                            Destroy(compo2);}
                        else if(compo2 == newObject.GetComponent<SkeletonAnimation>()){
                            SkeletonAnimation skeThis = itemToDuplicate.GetComponent<SkeletonAnimation>();
                            // Track 0 of the copy is set to the animation named by the player's
                            // state string and moved to the player's current track time. It is
                            // then posed once with a single Update and marked isUpdate false.
                            var trackBong = ((SkeletonAnimation)compo2).state.SetAnimation(0, skeThis.state.ToString(), false);
                            TrackEntry trackPlayer = skeThis.state.GetCurrent(0);
                            trackBong.time = trackPlayer.time;
                            ske = ((SkeletonAnimation)compo2);
                            ske.skeleton.SetToSetupPose();
                            ((SkeletonAnimation)compo2).Update();
                            ((SkeletonAnimation)compo2).isUpdate = false;
                        }
            }
        
        }
        if(newObject.GetComponent<Rigidbody>() != null){
            Destroy(newObject.GetComponent<Rigidbody>());}
        // The added component receives the shared material, the kept skeleton (null if the player
        // had none) and doMo.
        BongPlayerControll bongPlayerControll = newObject.AddComponent<BongPlayerControll>();
        bongPlayerControll.bongM = bongM;
        bongPlayerControll.skeAnimation = ske;

        bongPlayerControll.setMoBong(doMo);
        return newObject; 
    }

    /// <summary>
    /// Uses the first hidden image if there is one. When all three are showing, each image takes
    /// the position of the next one and the last moves to the player. With three images, index 0
    /// goes where 1 was, 1 where 2 was, and 2 to the player.
    /// </summary>
    public void ResetBong() 
    { 
        int hiddenIndex = -1;
        for(int i = 0 ; i < arrBong.Count ; i++){
            if(!arrBong[i].activeSelf){
                hiddenIndex = i;
                break;
            }
        }
        if( hiddenIndex != -1){
            arrBong[hiddenIndex].SetActive(true);
            arrBong[hiddenIndex].transform.position = new Vector3 (player.transform.position.x,
                                                              player.transform.position.y,
                                                              player.transform.position.z + 0.01f);
            resetTrangThaiBong(arrBong[hiddenIndex]);
        }
        else {
            for(int j = 0 ; j < arrBong.Count ; j ++){
                if(j == arrBong.Count-1){
                    arrBong[j].transform.position = new Vector3 (player.transform.position.x,
                                                                player.transform.position.y,
                                                                player.transform.position.z + 0.01f);
                    resetTrangThaiBong(arrBong[j]);
                } 
                else {
                    arrBong[j].transform.position = new Vector3 (arrBong[j+1].transform.position.x,
                        arrBong[j+1].transform.position.y,
                                                                arrBong[j+1].transform.position.z);
                }
            }
        }
    }

    private void resetTrangThaiBong(GameObject objectBong){
        StartCoroutine (resetTrangThaiBong2(objectBong)); 
    }
    private IEnumerator resetTrangThaiBong2(GameObject objectBong){
        yield return new WaitForSeconds(0.00f);
        objectBong.GetComponent<SkeletonAnimation>().enabled = true;
        SkeletonAnimation skeYou = player.GetComponent<SkeletonAnimation>();


        if(!(skeYou.state.ToString().Equals("<none>")))
        {
            var trackBong = objectBong.GetComponent<SkeletonAnimation>().state.SetAnimation(0,skeYou.state.ToString(), false);
            if(skeYou.state.ToString().Equals("run")){
                trackBong = objectBong.GetComponent<SkeletonAnimation>().state.SetAnimation(0,"attack1", false);
        }
            TrackEntry trackPlayer = skeYou.state.GetCurrent(0);


        objectBong.GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
        // A track time of zero becomes 0.2, so an animation that has just started is shown 0.2 s
        // in.
        if(trackPlayer.time != 0){
            trackBong.time = trackPlayer.time;
        }
        else{
            trackBong.time = trackPlayer.time + 0.2f;}
            objectBong.GetComponent<SkeletonAnimation>().Update();
            // After one posed Update the component is disabled, so the image stays frozen in that
            // pose, drawn with bongM.
            objectBong.GetComponent<SkeletonAnimation>().isUpdate = false;

            objectBong.GetComponent<SkeletonAnimation>().enabled = false;
        objectBong.GetComponent<SkeletonAnimation>().GetComponent<Renderer>().material = bongM;
    } 
}}
