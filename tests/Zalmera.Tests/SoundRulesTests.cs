/*
 * Tests an AuditoriumCD prop moving between a boy's hand and the auditorium boom box. It checks
 * the CD's main sprite, its own AudioController, and the music AudioController found under
 * ScreenManager.
 */
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
	public class SoundRulesTests
	{
		/// <summary>A CD held in the left hand keeps its held look; in the auditorium boom box its track plays and pauses the music, taken out it stops and the music resumes.</summary>
		[Fact]
		public void AuditoriumCdPausesTheMusicWhilePlaying()
		{
			House.Start(() =>
			{
				House.Character("Boy", new Vector2(-3, 0), CharController.CharacterType.BOY);
				House.Slot("BoomBox", new Vector2(3, 0), TagName.AuditoriomBoomBox, null, 5, null, 2, 1);
			});
			House.Clips("cd song");
			AuditoriumCD cd = House.Prop("CD", new Vector2(0, -3), null, go =>
			{
				AuditoriumCD c = go.AddComponent<AuditoriumCD>();
				c.sprites = new[] { House.Sprite(), House.Sprite() };
				c.clipA = House.Clip("cd song");
				c.spkAnim1 = House.Child("Speaker1", go.transform, Vector3.zero).AddComponent<Animator>();
				c.spkAnim2 = House.Child("Speaker2", go.transform, Vector3.zero).AddComponent<Animator>();
				c.ball1 = House.Child("Ball1", go.transform, Vector3.zero).AddComponent<Animator>();
				c.ball2 = House.Child("Ball2", go.transform, Vector3.zero).AddComponent<Animator>();
			}, 0.5f, 0.5f).GetComponent<AuditoriumCD>();
			// Both AudioControllers are looked up after one frame; the CD's own one is found among
			// its children.
			Host.Step();
			AudioController music = ScreenManager.Instance.GetComponentInChildren<AudioController>();
			AudioController song = cd.GetComponentInChildren<AudioController>();
			SpriteRenderer look = cd.GetComponent<PickController>().MainSprite;

			// (-3.7, 0) is just left of the boy standing at (-3, 0), and the CD held there shows
			// sprites[0].
			House.Drag(new Vector2(0, -3), new Vector2(-3.7f, 0));
			Assert.Equal(cd.sprites[0], look.sprite);
			House.Drag(new Vector2(-3.75f, 0), new Vector2(3, 0));
			// After 0.2 s in the boom box, the CD's track plays and the music is paused.
			Host.Run(0.2f);
			Assert.True(song.IsPlaying && !music.IsPlaying);
			House.Drag(new Vector2(3, 0), new Vector2(0, -3));
			// Once the CD is taken out, the music resumes, the track stops and the CD shows
			// sprites[1].
			Assert.True(music.IsPlaying && !song.IsPlaying);
			Assert.Equal(cd.sprites[1], look.sprite);
			Assert.Empty(Host.Exceptions);
		}
	}
}
