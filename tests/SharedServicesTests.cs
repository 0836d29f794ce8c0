using System.Collections.Generic;
using System.Linq;
using DraveTia.Event;
using UnityEngine;
using Xunit;

namespace Qiqi.Tests
{
    // 共用的服务 (主场景): GNotify 的消息通道和场景里的 SoundMaster
    public class SharedServicesTests : HostTest
    {
        static SoundMaster Sm { get { return SoundMaster.Ins; } }

        // SoundMaster 上正在放的场景音效 (角色语音除外)
        static string[] SceneSounds()
        {
            return Sm.GetComponents<AudioSource>().Where(s => s != Sm.objectAudio && s.isPlaying).Select(s => s.clip.name).ToArray();
        }

        [Fact]
        public void ThePlayerChannelCarriesSenderAndDataFromQiqiToItsWatchers()
        {
            Load("Main");
            var got = new List<Notifier.Args>();
            GNotify.Player.Watch("effect_sync", a => got.Add(a));
            Do("touch 640 500", "wait 1.2");   // leaving "touch head" sends effect_sync "stars"
            var args = Assert.Single(got);
            Assert.Same(CharInteractManager.Ins, args.sender);
            Assert.Equal("stars", args.data);
            Assert.Contains("particle played: stars", Screen);   // the hat watches the same channel
            GNotify.Env.Send("effect_sync", this, "stars");
            Assert.Single(got);   // the other channel does not reach it
        }

        [Fact]
        public void KeysPlayOnTheSceneOnQiqisVoiceAndOnAGivenSource()
        {
            Load("Main");
            Do("touch 640 300", "wait 0.1");   // "touch belly" says giggle1 or giggle2
            Assert.Matches("sound: giggle[12] on SoundMaster", Screen);
            Assert.True(Sm.objectAudio.isPlaying);
            CharInteractManager.Ins.PlaySoundInstance("Sounds/点击");
            CharInteractManager.Ins.PlaySoundInstance("风");
            Assert.Equal(new[] { "点击", "风" }, SceneSounds());   // side by side, beside the voice
            CharInteractManager.Ins.PlaySound("叫声");
            Assert.Contains("sound: 叫声 on Qiqi", Screen);   // Qiqi's own AudioSource
            Assert.Equal(0.01f, Sm.GetObjectSoundLength("Sounds/点击"), 3);   // the clip in Resources
            Assert.Equal(1f, Sm.GetObjectSoundLength("变大"));   // no clip: a second of silence
            int sources = Sm.GetComponents<AudioSource>().Length;
            Do("wait 1.1");
            Sm.PlaySound("雨", 1);
            Sm.PlaySound("雷", -1);
            Assert.Equal(sources, Sm.GetComponents<AudioSource>().Length);   // idle sources are used again
            Do("wait 1.1");
            Assert.Equal(new[] { "雨" }, SceneSounds());   // loop > 0 loops, -1 plays once
        }

        [Fact]
        public void StopSoundStopsAKeyOnTheSceneOrTheVoiceAndStopSceneSoundSparesTheVoice()
        {
            Load("Main");
            Sm.PlaySound("风", 1);
            Sm.PlaySound("雨", 1);
            Sm.PlayObjectSound("风", 1);
            Sm.StopSound("风", true);
            Assert.Equal(new[] { "雨" }, SceneSounds());
            Assert.True(Sm.objectAudio.isPlaying);
            Sm.StopSound("雨", false);   // the voice says something else
            Assert.True(Sm.objectAudio.isPlaying);
            Sm.StopSceneSound();
            Assert.Empty(SceneSounds());
            Assert.True(Sm.objectAudio.isPlaying);
            Sm.StopSound("风", false);
            Assert.False(Sm.objectAudio.isPlaying);
        }
    }
}
