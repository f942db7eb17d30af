using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
	public class Job07SoundRulesTests
	{
		/// <summary>Init is silent until Play; a clip that does not loop ends after its length and its Play object goes; unknown names play nothing.</summary>
		[Fact]
		public void InitPlayAndClipLength()
		{
			House.Start();
			House.Clips("beep");
			SoundManager sm = SoundManager.Instance;
			Transform at = new GameObject("Speaker").transform;
			AudioController ac = sm.Init(SoundManager.SoundType.Effect, "beep", 0.5f, false, at);
			Host.Step();
			Assert.False(ac.IsPlaying);
			Assert.Equal(at, ac.transform.parent);
			ac.Play();
			Host.Run(0.9f);
			Assert.True(ac.IsPlaying);
			Host.Run(0.2f);
			Assert.False(ac.IsPlaying);
			Assert.False(sm.Init(SoundManager.SoundType.Effect, "no sound", 1f, true, at).IsPlaying);
			sm.Play(SoundManager.SoundType.Effect, "no sound", 1f, false, false, false, 0f, at);
			Assert.Equal(2, at.childCount);
			sm.Play(SoundManager.SoundType.Effect, "beep", 1f, false, false, false, 0f, at);
			sm.Play(SoundManager.SoundType.Music, "beep", 1f, true, false, false, 0f, at);
			Assert.True(at.GetChild(3).GetComponent<AudioController>().IsPlaying);
			Host.Run(1.1f);
			Assert.Equal(3, at.childCount);
			Assert.True(at.GetChild(2).GetComponent<AudioController>().IsPlaying);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>unique skips a sound whose last one of that name still plays, and not once it has ended.</summary>
		[Fact]
		public void UniqueSkipsWhileTheSameSoundPlays()
		{
			House.Start();
			House.Clips("beep");
			Transform at = new GameObject("Speaker").transform;
			for (int i = 0; i < 2; i++)
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, "beep", 1f, false, false, true, 0f, at);
			Assert.Equal(1, at.childCount);
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "beep", 1f, false, false, false, 0f, at);
			Assert.Equal(2, at.childCount);
			Host.Run(1.1f);
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "beep", 1f, false, false, true, 0f, at);
			Assert.Equal(1, at.childCount);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>PauseMusic pauses the background music and resumes it.</summary>
		[Fact]
		public void PauseMusicPausesAndResumes()
		{
			House.Start();
			AudioController music = ScreenManager.Instance.GetComponentInChildren<AudioController>();
			Assert.True(music.IsPlaying);
			ScreenManager.Instance.PauseMusic(true);
			Host.Run(1);
			Assert.False(music.IsPlaying);
			ScreenManager.Instance.PauseMusic(false);
			Assert.True(music.IsPlaying);
			Assert.Empty(Host.Exceptions);
		}
	}
}
