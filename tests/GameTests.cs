using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene on a fresh save folder and drives it with the example's
/// commands, reading the saves, the scene and what the game prints.
/// </summary>
public class GameTests : IDisposable
{
    readonly StringWriter output = new StringWriter();
    static int HourAgo => TimeTool.getNowUnixTime() - 3600;

    public GameTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(output);
        Screen.SetResolution(1080, 2400, true);
        // A new process starts with this static unset.
        typeof(MovieNativeADSelectStageManager).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    public void Dispose()
    {
        Host.EndScene();
        Environment.SetEnvironmentVariable("DEVICE_MODEL", null);
    }

    static void Start(params (string key, object value)[] saves)
    {
        foreach (var (key, value) in saves) ES2.Save(value, key);
        Program.Launch();
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    static void TapOn(GameObject target)
    {
        var screen = Camera.main.WorldToScreenPoint(target.transform.position);
        Run(FormattableString.Invariant($"tap {screen.x} {screen.y}"));
    }

    static int Saved(string key) => ES2.Load<int>(key);
    static GameObject[] Clones(string name) => Host.Scene().Where(g => g.name == name + "(Clone)").ToArray();
    static GameObject[] Insects() => Host.Scene().Where(g => g.GetComponent<InsectCtrl>() != null || g.GetComponent<SnailCtrl>() != null).ToArray();
    static GameObject Shown(string name) => GameObject.Find(name);
    static readonly (string, object) TutorialDone = (DataKey.DATAKEY_BOOL_COMPLETE_TUTORIAL, true);

    [Fact]
    public void TimeSinceTheLastSaveFeedsTheCountersAndMovesWaterIntoGrowth()
    {
        Start(TutorialDone, (DataKey.DATAKEY_INT_LASTUNIXTIME, HourAgo), (DataKey.DATAKEY_INT_CURRENTWATER, 100),
            (DataKey.DATAKEY_INT_GROWTHPOINT, 7), (DataKey.DATAKEY_INT_WEEDSPAWNCOUNT, 5));
        var stats = PlayerStats.InstancePlayerStats;
        Assert.InRange(stats._weedSpawnCount, 3605, 3610);
        Assert.InRange(stats._adMovieCount, 3600, 3605);
        Assert.Equal((0, 107), (stats._currentWater, stats._plantGrowthPoint));
        Run("wait 1.2");
        Assert.InRange(Saved(DataKey.DATAKEY_INT_WEEDSPAWNCOUNT), 3605, 3612);
        Assert.Equal(107, Saved(DataKey.DATAKEY_INT_GROWTHPOINT));
        ES2.Save(HourAgo, DataKey.DATAKEY_INT_LASTUNIXTIME);
        Run("pause");
        Assert.InRange(Saved(DataKey.DATAKEY_INT_LASTUNIXTIME), TimeTool.getNowUnixTime() - 1, TimeTool.getNowUnixTime());
        ES2.Save(HourAgo, DataKey.DATAKEY_INT_LASTUNIXTIME);
        Run("resume", "wait 1.2");
        Assert.InRange(stats._adMovieCount, 7200, 7210);
    }

    [Fact]
    public void NoTimeProgressBeforeTheTutorialIsDone()
    {
        Start((DataKey.DATAKEY_INT_LASTUNIXTIME, HourAgo), (DataKey.DATAKEY_INT_CURRENTWATER, 100), (DataKey.DATAKEY_INT_ADMOVIECOUNT, 3));
        Assert.Equal((3, 100, 0), (PlayerStats.InstancePlayerStats._adMovieCount, PlayerStats.InstancePlayerStats._currentWater, Insects().Length));
    }

    [Fact]
    public void AddPointAddsToTheSavedTotal()
    {
        Start((DataKey.DATAKEY_INT_POINT, 40));
        Run("press PlayerStats AddPoint 5", "press PlayerStats AddPoint 7");
        Assert.Equal(52, Saved(DataKey.DATAKEY_INT_POINT));
    }

    [Fact]
    public void SavedInsectsReturnByIdAndAFullCounterSpawnsUpToFive()
    {
        ES2.Save(new List<int> { 4, 0 }, DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS);
        ES2.Save(6000, DataKey.DATAKEY_INT_INSECTSPAWNCOUNT);
        Scene.Build();
        Host.StartScene();
        ES2.Save(2, DataKey.DATAKEY_INT_SEEDNUM);
        Host.Frame();
        Assert.Single(Clones("Snail"));
        Assert.Single(Clones("Ladybug"));
        Assert.Equal(5, Insects().Length);
        var saved = ES2.LoadList<int>(DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS);
        Assert.Equal(new[] { 4, 0 }, saved.Take(2));
        Assert.Equal(5, saved.Count);
        Assert.All(saved.Skip(2), id => Assert.InRange(id, 2, 3));
        Assert.Equal((0, 0), (PlayerStats.InstancePlayerStats._insectSpawnCount, Saved(DataKey.DATAKEY_INT_INSECTSPAWNCOUNT)));
    }

    [Fact]
    public void InsectsHopInTheAirSpaceAndTheLastCatchEndsTheInsectTutorial()
    {
        Start((DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS, new List<int> { 1 }), (DataKey.DATAKEY_INT_POINT, 5));
        var beetle = Clones("Beetle").Single();
        for (int i = 0; i < 40 && Math.Abs(beetle.transform.position.x) > 2; i++) Run("wait 0.2");
        Assert.InRange(beetle.transform.position.x, -2f, 2f);
        TapOn(beetle);
        Assert.Equal(35, Saved(DataKey.DATAKEY_INT_POINT));
        Assert.True(ES2.Load<bool>(DataKey.DATAKEY_BOOL_INSECTS_ + 1));
        Assert.Equal(1, Saved(DataKey.DATAKEY_INT_GALLERYNOTICE));
        Assert.True(Shown("MainNotice") && Shown("GalleryNotice"));
        Assert.Equal("35", Shown("PointText").GetComponent<Text>().text);
        Assert.Equal("30", Clones("PointPopup").Single().GetComponentInChildren<Text>().text);
        Assert.Empty(ES2.LoadList<int>(DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS));
        Assert.True(ES2.Load<bool>(DataKey.DATAKEY_BOOL_COMPLETE_INSECTTUTORIAL));
        Run("wait 3.2");
        Assert.False(beetle);
        Assert.Empty(Clones("PointPopup"));
    }

    [Fact]
    public void ACatchCapsThePointsAndMarksTheGalleryOnlyTheFirstTime()
    {
        Start((DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS, new List<int> { 3, 3 }), (DataKey.DATAKEY_INT_POINT, 999999950),
            (DataKey.DATAKEY_BOOL_INSECTS_ + 3, true), (DataKey.DATAKEY_INT_GALLERYNOTICE, 0));
        TapOn(Clones("Bee")[0]);
        Assert.Equal(999999999, Saved(DataKey.DATAKEY_INT_POINT));
        Assert.Equal(0, Saved(DataKey.DATAKEY_INT_GALLERYNOTICE));
        Assert.Null(Shown("MainNotice"));
        Assert.Equal(new[] { 3 }, ES2.LoadList<int>(DataKey.DATAKEY_INTARRAY_SPAWNEDINSECTS));
        Assert.False(ES2.Exists(DataKey.DATAKEY_BOOL_COMPLETE_INSECTTUTORIAL));
    }

    [Fact]
    public void ChooseFollowsTheWeightsAndFallsToTheLastEntry()
    {
        var set = new InsectSet();
        InsectSet.InsectList Rate(float rate) => new InsectSet.InsectList { _rate = rate };
        Assert.Equal(1, set.Choose(new List<InsectSet.InsectList> { Rate(0), Rate(1), Rate(0) }));
        Assert.Equal(2, set.Choose(new List<InsectSet.InsectList> { Rate(0), Rate(0), Rate(0) }));
        Assert.Equal(-1, set.Choose(new List<InsectSet.InsectList>()));
    }

    [Fact]
    public void TappingThePlantShakesItsRootBone()
    {
        Start();
        var bone = Shown("RootBone");
        TapOn(Shown("Plant"));
        Run("wait 0.1");
        Assert.True(bone.GetComponent<UnityChan.SpringBone>().isAnimated);
        Assert.NotEqual(0f, bone.transform.localEulerAngles.z);
        Run("wait 0.4");
        Assert.False(bone.GetComponent<UnityChan.SpringBone>().isAnimated);
        Assert.Equal(0f, bone.transform.localEulerAngles.z);
    }

    [Fact]
    public void WateringFillsTheGaugeThenCompletesWithTheInterstitial()
    {
        Start(TutorialDone, (DataKey.DATAKEY_INT_GALLERYNOTICE, 2));
        Assert.True(Shown("MainNotice") && Shown("GalleryNotice"));
        Run("press MainUICtrl OpenMenuClick MenuButton", "press MainUICtrl WaterButtonClick WaterButton", "wait 1");
        Assert.True(Shown("MenuPanel") && Shown("PotWaterMark") && Clones("WateringCan").Any() && Clones("WaterMark").Any());
        Assert.InRange(Shown("WaterGauge").GetComponent<Image>().fillAmount, 0.05f, 0.5f);
        Assert.False(PlayerStats.InstancePlayerStats._isStatsUpdate);
        Run("wait 6");
        Assert.InRange(Shown("WaterGauge").GetComponent<Image>().fillAmount, 0.999f, 1f);
        Assert.True(PlayerStats.InstancePlayerStats._isStatsUpdate);
        Assert.Single(Clones("WateringCompleteCanvas"));
        Run("wait 1.8");
        Assert.Empty(Clones("WateringCompleteCanvas"));
        Assert.Empty(Clones("WateringCan"));
        Assert.Contains("[ads] interstitial video plays", output.ToString());
    }

    [Fact]
    public void WateringBeforeTheTutorialSetsGrowthToOne()
    {
        Start();
        Run("press MainUICtrl WaterButtonClick WaterButton", "wait 7");
        Assert.Equal((1, 1), (PlayerStats.InstancePlayerStats._plantGrowthPoint, Saved(DataKey.DATAKEY_INT_GROWTHPOINT)));
        Assert.Empty(Clones("WateringCompleteCanvas"));
    }

    [Fact]
    public void GalleryShowsInsectAndFlowerCaptions()
    {
        Start((DataKey.DATAKEY_INT_GALLERYNOTICE, 0), (DataKey.DATAKEY_INT_SUNFLOWER_POTTYPE, 1), (DataKey.DATAKEY_INT_SUNFLOWER_SKINNUM, 2));
        Run("press Gallery OpenPanel", "press Gallery SetInsect 1", "wait 0.4");
        Assert.True(Shown("CaptionPanel") && Shown("GalleryObstract"));
        Assert.Equal("30 Pt", Shown("PointLabel").GetComponent<Text>().text);
        Assert.True(Clones("Beetle").Single().GetComponent<InsectCtrl>()._touched);
        Assert.Equal(0, Saved(DataKey.DATAKEY_INT_GALLERYNOTICE));
        Run("press Gallery ClosePanel", "press Gallery OpenPanel", "press Gallery SetFlower 0", "wait 0.4");
        Assert.Empty(Clones("Beetle"));
        var pot = Clones("SquarePot").Single();
        Assert.Equal("SquarePot2", pot.transform.Find("Pot").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(11.111112f, Camera.main.orthographicSize);
        Assert.Equal(-6f, pot.transform.position.y);
        var flower = pot.transform.Find("PlantPivot").Find("Sunflower(Clone)");
        Assert.True(flower.Find("Sprout").gameObject.activeSelf);
        Assert.False(flower.GetComponent<SproutCtrl>().enabled);
        Run("press Gallery ClosePanel");
        Assert.Equal(5f, Camera.main.orthographicSize);
        Assert.Empty(Clones("SquarePot"));
        Assert.Null(Shown("CaptionPanel"));
    }

    [Fact]
    public void RewardVideoBringsTenInsectsPastTheLimit()
    {
        Start((DataKey.DATAKEY_INT_ADMOVIECOUNT, 1801));
        Assert.NotNull(Shown("RewardButton"));
        Run("press RewardButton pushButton", "wait 0.1");
        Assert.Equal(10, Insects().Length);
        Assert.Equal((0, 0), (PlayerStats.InstancePlayerStats._adMovieCount, Saved(DataKey.DATAKEY_INT_ADMOVIECOUNT)));
        Assert.Null(Shown("RewardButton"));
    }

    [Fact]
    public void RewardButtonStaysHiddenAtItsThreshold()
    {
        Start((DataKey.DATAKEY_INT_ADMOVIECOUNT, 1800));
        Run("wait 0.1");
        Assert.Null(Shown("RewardButton"));
    }

    [Fact]
    public void NativeAdIsPlacedHiddenShownAndReset()
    {
        Start();
        Run("wait 0.1", "press NativeAdSetting hideNativeMovieAd", "press NativeAdSetting showNativeMovieAd", "wait 0.1");
        var second = new GameObject("NativeAdManager2");
        second.AddComponent<MovieNativeADSelectStageManager>();
        UnityEngine.Object.Destroy(second);
        Assert.DoesNotContain("[ads] native ad disposed", output.ToString());
        Run("press NativeAdManager resetNativeMovieAD");
        var plays = "[ads] native ad plays in (x:135.00, y:663.38, width:810.00, height:455.62)";
        Assert.Equal(3, output.ToString().Split(plays).Length - 1);
        Assert.Contains("[ads] native ad hidden", output.ToString());
    }

    [Fact]
    public void NativeAdHiddenDuringALoadIsNotShownAndFitsAWideScreen()
    {
        Screen.SetResolution(2272, 1136, true);
        Start();
        Run("press NativeAdSetting showNativeMovieAd", "press NativeAdSetting hideNativeMovieAd", "wait 0.1");
        Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("[ads] native ad plays"));
        Run("press NativeAdManager resetNativeMovieAD");
        Assert.Contains("[ads] native ad plays in (x:896.00, y:250.00, width:480.00, height:270.00)", output.ToString());
    }

    [Fact]
    public void BannerSitsAtTheBottomIsRenewedAndEscapeQuits()
    {
        Environment.SetEnvironmentVariable("DEVICE_MODEL", "iPad13,1");
        Start();
        Run("wait 1.2", "press AdmobManager requestAdMobBanner", "key escape");
        var text = output.ToString();
        Assert.Contains("[ads] banner SmartBanner at Bottom, unit id 'ca-app-pub-0000000000000000/0000000000'", text);
        Assert.Contains("[ads] banner moved to Bottom", text);
        Assert.Contains("[ads] banner removed", text);
        Assert.True(AdmobManager.isIPad);
        Assert.True(Host.quit);
    }

    [Fact]
    public void AFailedBannerIsDroppedAndAskedForAgainOnResumeAndOneManagerStays()
    {
        Scene.Build();
        Shown("AdmobManager").GetComponent<AdmobManager>()._androidBannerUnitId = "";
        Host.StartScene();
        Run("wait 0.1");
        Assert.Contains("AdMob バナーFailedToLoadno ad unit id", output.ToString());
        Run("resume");
        Assert.Equal(2, output.ToString().Split("AdMobリクエスト").Length - 1);
        var second = new GameObject("AdmobManager2");
        second.AddComponent<AdmobManager>();
        Assert.False(second);
        Assert.False(AdmobManager.isIPad);
    }

    [Fact]
    public void TheTenthReviewCheckSaysYesAndCountingStops()
    {
        Start();
        var review = Shown("ReviewManager").GetComponent<ReviewManager>();
        Assert.Equal(new[] { false, false, false, false, false, false, false, false, true, false }, Enumerable.Range(0, 10).Select(_ => review.checkReview()));
        Assert.Equal(10, PlayerPrefs.GetInt("REVIEW_COUNT", 0));
        Run("press ReviewManager reviewRequest");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.plant", output.ToString());
    }

    [Fact]
    public void AppsPageSitsUnderTheHeaderOnTallAndWideScreens()
    {
        Start();
        Run("press AppsWebView setVisible true");
        Assert.Contains("[web] frame (x:0.00, y:376.50, width:1080.00, height:1782.00)", output.ToString());
        Assert.Contains("[web] shown", output.ToString());
        Assert.NotNull(Shown("AppsHeader"));
        Run("press AppsWebView setVisible false");
        Assert.Null(Shown("AppsHeader"));
        Host.EndScene();
        Screen.SetResolution(2272, 1136, true);
        Program.Launch();
        Assert.Contains("[web] frame (x:0.00, y:80.00, width:2272.00, height:1056.00)", output.ToString());
    }

    [Fact]
    public void ShareSendsTheTextAndAScreenshot()
    {
        Start();
        Run("press TwitterButton clickTwitterButton", "wait 0.1");
        var image = Path.Combine(Application.persistentDataPath, "image.png");
        Assert.Contains("【iPhone】https://ios.example/app 【Android】https://android.example/app image " + image + " (69 bytes)", output.ToString());
        Assert.True(Shown("TwitterButton").GetComponent<TwitterButton>().TweetNow);
    }

    [Fact]
    public void ConfirmDialogButtonsEachLog()
    {
        Start();
        Run("press ConfirmButton OnPressConfirmButton", "alert ok", "press ConfirmButton OnPressConfirmButton", "alert cancel");
        var text = output.ToString();
        Assert.Contains("[dialog] Are You Sure?: Really? [きゃんせる] [おーけー]", text);
        Assert.True(text.IndexOf("きめた") < text.IndexOf("やめた"));
    }

    [Fact]
    public void DevicePixelRatioComesFromTheNativeFunction()
    {
        var example = Path.Combine(AppContext.BaseDirectory, "Example.dll");
        var run = new ProcessStartInfo("dotnet", example) { RedirectStandardInput = true, RedirectStandardOutput = true };
        run.Environment["DEVICE_PIXEL_RATIO"] = "2.5";
        run.Environment["PERSISTENT_DATA_PATH"] = Application.persistentDataPath;
        using var process = Process.Start(run);
        process.StandardInput.WriteLine("press IOSNativeDelegate getDevicePixelRatio");
        process.StandardInput.Close();
        Assert.Contains("\n2.5\n", process.StandardOutput.ReadToEnd());
        Assert.Equal(1f, IOSNativeDelegate.getDevicePixelRatio());
    }
}
