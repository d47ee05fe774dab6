using System.Collections.Generic;
using System.Linq;
using Area730.Notifications;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AroundTests
{
    [Fact]
    public void J29_AdsShowAndReloadAndNoneShowWhenNoAdsWasBought()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        var admob = Scene.Add<AdMob>("AdMob");
        admob.interstitialIdAndroid = "interstitial-android";
        // One step lets AdMob's lifecycle code run before the rewarded ad is checked as loaded.
        EngineLoop.Step(0.02f);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        int interstitials = InterstitialAd.shown, rewarded = RewardBasedVideoAd.Instance.shown;
        admob.ShowInterstitialAds();
        admob.ShowInterstitialAds();
        admob.ShowRewardAds();
        Assert.Equal(interstitials + 2, InterstitialAd.shown);
        Assert.Equal(rewarded + 1, RewardBasedVideoAd.Instance.shown);
        // After a rewarded ad is shown, the ad is loaded again.
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        admob.ShowBanner();
        Assert.True(BannerView.last.visible);
        admob.BannerHide();
        Assert.False(BannerView.last.visible);

        // Once noAds is set, the show counts and the last banner must stay as they were.
        gc.noAds = true;
        admob.ShowInterstitialAds();
        admob.ShowRewardAds();
        BannerView shownBanner = BannerView.last;
        admob.ShowBanner();
        Assert.Equal(interstitials + 2, InterstitialAd.shown);
        Assert.Equal(rewarded + 1, RewardBasedVideoAd.Instance.shown);
        Assert.Same(shownBanner, BannerView.last);

        var second = Scene.Add<AdMob>("AdMob2");
        Assert.Same(admob, AdMob.instance);
        // The duplicate is only removed after a step, and then compares equal to null, while
        // AdMob.instance still holds the first object.
        EngineLoop.Step(0.02f);
        Assert.True(second == null);
    }

    [Fact]
    public void J30_TheReminderIsScheduledToRepeat()
    {
        Scene.Fresh();
        Scene.NewGameController();
        Scene.Add<NotificationClass>("Notifications");
        EngineLoop.Step(0.02f);
        // The scene is restarted and the component added again, so Assert.Single checks that id 1
        // is scheduled once, not twice.
        Scene.Restart();
        Scene.Add<NotificationClass>("Notifications");
        EngineLoop.Step(0.02f);
        Notification n = Assert.Single(AndroidNotifications.scheduled, x => x.id == 1);
        Assert.Equal("TheGreenSouls", n.title);
        Assert.True(n.repeating);
        Assert.Equal(3600000, n.delay);
        // The interval is ten times the first delay.
        Assert.Equal(36000000, n.interval);
    }

    [Fact]
    public void J31_TheSoundscapeFadesInItsAmbiencesAndPlaysCues()
    {
        Scene.Fresh("Story6");
        var player = Build.Scene(() =>
        {
            var p = Scene.Add<SinisterSoundscapePlayer>("Soundscape");
            p.BasicLoop = AudioClip.Create("basic", 30);
            p.PresencesLoop = AudioClip.Create("presences", 30);
            p.NoisesLoop = AudioClip.Create("noises", 30);
            p.DramaLoop = AudioClip.Create("drama", 30);
            p.MusicCues = new List<AudioClip> { AudioClip.Create("music A", 20), AudioClip.Create("music B", 20) };
            p.EventsCues = new List<AudioClip> { AudioClip.Create("scream", 1) };
            return p;
        });
        var demo = Scene.Add<DemoScript>("Demo").Set("currentMusicText", Scene.Add<Text>("Music")).Set("soundscapePlayer", player);
        // After 2.5 of Frames the four ambiences are playing and looping, with volumes 0.8, 0.4,
        // 0.3 and 0.2 in component order.
        Scene.Frames(2.5f);
        var ambiences = player.GetComponents<AmbienceSource>();
        Assert.Equal(4, ambiences.Length);
        AudioSource[] sources = player.GetComponents<AudioSource>();
        Assert.True(sources.All(s => s.isPlaying && s.loop));
        Assert.Equal(new[] { 0.8f, 0.4f, 0.3f, 0.2f }, sources.Select(s => (float)System.Math.Round(s.volume, 3)));
        Assert.Equal("-", demo.Label("currentMusicText"));

        // Cue names pick by index: "music1" is the second music clip, "music B", and "event0" is
        // the 1-unit scream.
        player.PlayCue("music1");
        player.PlayCue("event0");
        EngineLoop.Step(0.02f);
        Assert.Equal("music B", demo.Label("currentMusicText"));
        // Six sources means the 4 ambiences plus one for the music cue and one for the event.
        Assert.Equal(6, player.GetComponents<AudioSource>().Length);
        Scene.Frames(1.5f);
        // By then the 1-unit scream has ended and its source is gone, leaving 4 ambiences plus the
        // music.
        Assert.Equal(5, player.GetComponents<AudioSource>().Length);
        AudioSource musicB = player.GetComponents<AudioSource>().Last();
        player.PlayCue("music0");
        Scene.Frames(3f);
        // Playing another music cue removes the old music source within 3 of Frames.
        Assert.True(musicB == null);
        Assert.Equal("music A", demo.Label("currentMusicText"));
        player.StopCurrentMusic(false);
        EngineLoop.Step(0.02f);
        Assert.Equal("-", demo.Label("currentMusicText"));
        player.AmbiencesMasterVolume = 0.5f;
        Scene.Frames(1f);
        // The first ambience was at 0.8, so a master volume of 0.5 gives 0.8 × 0.5 = 0.4.
        Assert.Equal(0.4f, player.GetComponents<AudioSource>()[0].volume, 3);

        var ambience = Scene.Add<AmbienceSource>("Ambience");
        ambience.Clip = AudioClip.Create("wind", 30);
        ambience.Volume = 0.6f;
        ambience.Play(1f);
        Scene.Frames(1.2f);
        AudioSource wind = ambience.GetComponent<AudioSource>();
        // Play(1f) fades in over 1, so after 1.2 the wind is at its full 0.6.
        Assert.Equal(0.6f, wind.volume, 3);
        ambience.FadeToVolume(0f, 1f);
        Scene.Frames(1.2f);
        Assert.Equal(0f, wind.volume, 3);

        player.MusicCues = new List<AudioClip> { AudioClip.Create("short A", 0.05f), AudioClip.Create("short B", 0.05f) };
        player.minRandomSeconds = player.maxRandomSeconds = 0;
        player.StartMusicCuesRandomly = true;
        var played = new HashSet<string>();
        // 200 steps of 0.02 cover 4 of time, with clips of 0.05 and no random gap, which leaves
        // room for many random picks; the test only requires that "short B" comes up at least
        // once.
        for (int i = 0; i < 200; i++)
        {
            EngineLoop.Step(0.02f);
            if (player.CurrentMusic != null) played.Add(player.CurrentMusic.clip.name);
        }
        Assert.Contains("short B", played);
    }

    [Fact]
    public void J32_SmallBehavioursDoTheirOneThing()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        var fps = Scene.Add<FPSDisplay>("Fps");
        Scene.Add<FPSDisplay>("Fps2");
        GUI.labels.Clear();
        Scene.Frames(0.2f);
        // The second FPSDisplay is dropped, so Find("Fps2") gives null and instance stays the
        // first.
        Assert.Same(fps, FPSDisplay.instance);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Matches(@"^\d+\.\d ms \(\d+ fps\)$", GUI.labels.Last());
        Assert.Null(GameObject.Find("Fps2"));

        var vert = Scene.Add<Vert>("Vert");
        var spin = Scene.Add<PowerUpRotation>("Spin");
        spin.SetRotationSpeed(90);
        var particles = Scene.Go("Particles", null, typeof(ParticleSystem));
        particles.transform.localScale = new Vector3(2, 0, 0);
        particles.AddComponent<ScaleParticles>();
        var shortLived = Scene.Add<DestroyAfterTime>("ShortLived");
        shortLived.lifetime = 0.5f;
        var hero = Scene.Go("Hero");
        hero.tag = "Player";
        var magic = Scene.Add<MagiiPlayerBindDistroy>("Magic");
        magic.lifetime = 0.5f;
        var shot = Scene.Add<GemsCollider>("Shot");
        Scene.Frames(0.2f);
        // After 0.2 of Frames, Vert has turned 10° about y and a rotation speed of 90 has turned
        // 90 × 0.2 = 18° about z.
        Assert.Equal(10f, vert.transform.eulerAngles.y, 1);
        Assert.Equal(18f, spin.transform.eulerAngles.z, 1);
        // A localScale.x of 2 becomes the particles' startSize of 2.
        Assert.Equal(2f, particles.GetComponent<ParticleSystem>().startSize);
        Assert.Same(hero.transform, magic.transform.parent);
        Scene.Frames(0.4f);
        // The total is now 0.6, past both 0.5 lifetimes.
        Assert.True(shortLived == null && magic == null);
        Scene.Frames(2.5f);
        // By 3.1 in total the gem shot has destroyed itself.
        Assert.True(shot == null);

        var panel = Scene.Add<DeactivateGameObject>("Panel");
        panel.DeactivateGameObjectAnimation();
        Assert.False(panel.gameObject.activeSelf);

        var target = Scene.Add<BindArrow>("Target");
        var arrow = Scene.Go("Arrow", null, typeof(Rigidbody), typeof(BoxCollider));
        // A collision from the arrow's collider parents the arrow to the target and makes its
        // Rigidbody kinematic.
        target.SendMessage("OnCollisionEnter", new Collision(arrow.GetComponent<BoxCollider>()));
        Assert.Same(target.transform, arrow.transform.parent);
        Assert.True(arrow.GetComponent<Rigidbody>().isKinematic);

        var mobs = Scene.Add<MobInstantiationTest>("Mobs").Set("monsterList", new[] { EngineLoop.Prefab("MobA"), EngineLoop.Prefab("MobB") });
        var spawner = Scene.Add<InstantiazaMonstri>("Spawner").Set("obiect", new Object[] { EngineLoop.Prefab("MobC") });
        // A step lets both spawners initialise before they are used.
        EngineLoop.Step(0.02f);
        for (int i = 0; i < 3; i++) { mobs.PressButton(); spawner.Instantiaza(); }
        // Three presses on each give two MobA and one MobB from the two-prefab list, and three
        // MobC from the spawner.
        Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "MobA(Clone)"));
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name == "MobB(Clone)");
        Assert.Equal(3, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "MobC(Clone)"));
    }
}
