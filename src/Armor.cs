/*
 * Changes the hero's look while this armor is enabled. Enabling turns on the extra armor pieces
 * and puts the armor's body material on the hero body; disabling turns the pieces off. HitFlash,
 * run as a coroutine, paints this renderer, the hero body, the hair and every piece with hit
 * materials, waits Constants.HIT_FLASH_DURATION, then restores the stored materials. Awake has to
 * run first, because it finds the Player-tagged object and caches the body, the hair and the
 * hair's original material.
 */
using UnityEngine;
using System.Collections;

public class Armor : MonoBehaviour {

    /// <summary>
    /// Static, so every Armor instance shares it, and each Awake overwrites it with a fresh lookup.
    /// </summary>
    private static GameObject thePlayer;
    private StatController statController;

    public Material armorMaterial;
    public GameObject[] armorPieces;
    /// <summary>
    /// Matched to armorPieces by index, as is armorPiecesHitMaterials below: HitFlash reads entry i
    /// for piece i, so both arrays need at least as many entries as armorPieces.
    /// </summary>
    public Material[] armorPiecesMaterials;
    public Material[] armorPiecesHitMaterials;
    public Material heroBodyMaterial;
    public Material hitMaterial;

    private GameObject heroBody;
    private GameObject heroHair;
    private Material hairMaterial;

    /// <summary>
    /// Initializes references, such as Hero and StatController
    /// </summary>
    void Awake(){
        thePlayer = GameObject.FindWithTag("Player");
        statController = thePlayer.GetComponent<StatController>();
        Transform heroBodyTransform = thePlayer.transform.Find("barbarian_01/barbarian");
        Transform heroHairTransform = thePlayer.transform.Find("barbarian_01/barbarian_hair");

        if(heroBodyTransform != null){
            heroBody = heroBodyTransform.gameObject;
            heroHair = heroHairTransform.gameObject;
            hairMaterial = heroHair.renderer.material;
        }else{
            Debug.Log("Could not find hero body for armor: " + gameObject.name);
        }
    }
    
    void OnEnable(){
        foreach(GameObject armorObject in armorPieces){
            armorObject.active = true;
        }

        if(heroBodyMaterial != null){
            heroBody.renderer.material = heroBodyMaterial;
        }else{
            Debug.Log("heroMaterial is null for armor: " + gameObject.name);
        }
    }

    void OnDisable(){
        foreach(GameObject armorObject in armorPieces){
            if(armorObject != null){
                armorObject.active = false;
            }
        }
    }

    IEnumerator HitFlash(){
        renderer.material = hitMaterial;
        heroBody.renderer.material = hitMaterial;
        heroHair.renderer.material = hitMaterial;
        
        for(int i = 0; i < armorPieces.Length; i++){
            armorPieces[i].renderer.material = armorPiecesHitMaterials[i];
        }
        
        yield return new WaitForSeconds(Constants.HIT_FLASH_DURATION);
        renderer.material = armorMaterial;
        heroBody.renderer.material = heroBodyMaterial;
        heroHair.renderer.material = hairMaterial;
        
        for(int i = 0; i < armorPieces.Length; i++){
            armorPieces[i].renderer.material = armorPiecesMaterials[i];
        }
    }
}
