/*
 * Holds a set of string key names as public static fields on a MonoBehaviour class, each pairing a
 * field name with its own literal text. Other code can read them through the class name alone,
 * with no instance or scene object needed.
 */
using UnityEngine;

/// <summary>
/// Deriving from MonoBehaviour lets the class be attached to a GameObject, though every member
/// shown is static and touches no instance.
/// </summary>
public class DataKey : MonoBehaviour
{
    /// <summary>
    /// These fields are static but neither const nor readonly, so any code can reassign a key at
    /// runtime, and they cannot serve as compile-time constants such as switch case labels.
    /// </summary>
    public static string DATAKEY_INT_GAME_VERSION  = "SytalorDatakeyIntGameVersion";  
    public static string DATAKEY_BOOL_SOUNDTOGGLE  = "SytalorDatakeyBoolSoundToggle";  

    /// <summary>
    /// The field name and its string are separate: renaming a field keeps the key text, while
    /// editing the text changes the key itself.
    /// </summary>
    public static string DATAKEY_INT_POINT = "SytalorDatakeyIntPoint";
    public static string DATAKEY_BOOL_NOWCULTIVATE = "SytalorDatakeyBoolNowCultivate";
    /// <summary>
    /// String comparison is case-sensitive, so this value's spelling and casing must be kept
    /// exactly as written.
    /// </summary>
    public static string DATAKEY_INT_SEEDNUM  = "SytalorDataKeyIntSeedNum"; 
    public static string DATAKEY_INT_POTNUM = "SytalorDatakeyIntPotNum";  
    public static string DATAKEY_INT_POTSKINNUM = "SytalorDatakeyIntPotSkinNum";
    public static string DATAKEY_INT_GROWTHPOINT = "SytalorDatakeyIntGrowthPoint";
    public static string DATAKEY_INT_EVOLUTIONSTAGE = "SytalorDatakeyIntEvolutionStage";   
    public static string DATAKEY_INT_LASTUNIXTIME = "SytalorDatakeyIntLastUnixTime";   
    public static string DATAKEY_INT_LASTSPAWNINSECTTIME = "SytalorDatakeyIntLastSpawnInsectTime";
    public static string DATAKEY_INT_CURRENTWATER = "SytalorDatakeyIntCurrentWater";   
    public static string DATAKEY_INT_WEEDSPAWNCOUNT = "SytalorDatakeyIntWeedSpawnCount";
    public static string DATAKEY_INT_INSECTSPAWNCOUNT = "SytalorDatakeyIntInsectSpawnCount";
    public static string DATAKEY_INT_ADMOVIECOUNT = "SytalorDatakeyIntAdMovieCount";
    /// <summary>
    /// These four names end in an underscore, yet each value is a complete string with no trailing
    /// separator.
    /// </summary>
    public static string DATAKEY_BOOL_POTTYPE_ = "SytalorDatakeyBoolPotType";
    public static string DATAKEY_BOOL_POTSKIN_ = "SytalorDatakeyBoolPotColor";
    public static string DATAKEY_INTARRAY_SPAWNEDINSECTS = "SytalorDatakeyIntArraySpawnedInsects"; 
    public static string DATAKEY_BOOL_INSECTS_ = "SytalorDatakeyBoolInsects";
    public static string DATAKEY_BOOL_INSECTSGALLERY_ = "SytalorDatakeyBoolInsectsGallery";
    public static string DATAKEY_INT_GALLERYNOTICE = "SytalorDatakeyIntGalleryNotice";
    public static string DATAKEY_BOOLARRAY_WEEDSSPROUT = "SytalorDatakeyBoolArrayWeedsSprout";  
    public static string DATAKEY_BOOL_ISEVOLUTION = "SytalorDatakeyBoolIsEvolution";  
    public static string DATAKEY_BOOL_FLOWERSGALLERY_ = "SytalorDatakeyBoolFlowersGallery";  

    /// <summary>
    /// Each flower gets two keys, one for pot type and one for skin number.
    /// </summary>
    public static string DATAKEY_INT_SUNFLOWER_POTTYPE = "SytalorDatakeyIntSunflowerPotType";  
    public static string DATAKEY_INT_SUNFLOWER_SKINNUM = "SytalorDatakeyIntSunflowerSkinNum";  
    public static string DATAKEY_INT_HYDRANGEA_POTTYPE = "SytalorDatakeyIntHydrangeaPotType";  
    public static string DATAKEY_INT_HYDRANGEA_SKINNUM = "SytalorDatakeyIntHydrangeaSkinNum";  

    public static string DATAKEY_BOOL_PUSHENABLE = "SytalorDatakeyBoolPushEnable";  
    public static string DATAKEY_BOOL_VIEWFINISHGROWTHPANEL = "SytalorDatakeyBoolViewFinishGrowthPanel";
    public static string DATAKEY_BOOL_FINISHSPROUTING = "SytalorDatakeyBoolFinishSprouting";

    /// <summary>
    /// This completion key carries "Bool" in its text, while the five after it use a
    /// "SytalorDatakeyComplete" stem without it.
    /// </summary>
    public static string DATAKEY_BOOL_COMPLETE_WEEDSPWAN = "SytalorDatakeyBoolCompleteWeedspawn";
    public static string DATAKEY_BOOL_COMPLETE_WEEDTUTORIAL = "SytalorDatakeyCompleteWeedTutorial";
    public static string DATAKEY_BOOL_COMPLETE_INSECTTUTORIAL = "SytalorDatakeyCompleteInsectTutorial";
    public static string DATAKEY_BOOL_COMPLETE_BONUSPOINT = "SytalorDatakeyCompleteBonusPoint";
    public static string DATAKEY_BOOL_COMPLETE_SKINSHOPTUTORIAL = "SytalorDatakeyCompleteSkinShopTutorial";
    public static string DATAKEY_BOOL_COMPLETE_TUTORIAL = "SytalorDatakeyCompleteAllTutorial";
}
