/*
 * Plays instrument scenes in the house: each test builds figures and instrument props, drags them
 * between hands, instrument slots, shelves and other slots, then checks sound state, particle
 * effects, parenting and scale. Every test ends by checking that Host logged no exceptions. Left,
 * Right and Slot are world points on the hands and instrument slot of a figure built at the origin
 * by Boy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class InstrumentTests
    {
        /// <summary>
        /// The hands are 0.4 boxes at x -0.6 and 0.6, so -0.7 and 0.7 fall inside them; Slot
        /// matches the instrument slot's moved place.
        /// </summary>
        static readonly Vector2 Left = new Vector2(-0.7f, 0), Right = new Vector2(0.7f, 0), Slot = new Vector2(0, -0.75f);

        /// <summary>A figure whose instrument slot sits clear of the other slots, at Slot, with a visibility object.</summary>
        static CharController Boy(CharController.CharacterType type = CharController.CharacterType.BOY, Vector2 at = default)
        {
            return House.Character("Boy", at, type, c =>
            {
                // At its default y -0.1 the instrument slot's box (-0.3 to 0.1) overlaps the
                // outfit's (-0.5 to -0.1); at -0.75 it spans -0.95 to -0.55 and overlaps no other
                // slot.
                c.Instrument.container.transform.localPosition = new Vector3(0, -0.75f, 0);
                (c.visibilityObject = House.Child("Vis", c.transform, Vector3.zero)).AddComponent<Visibiliti>();
            });
        }

        static AudioController Ac(string clip)
        {
            // First throws when no controller has that clip, so this is called after a Step has
            // let the sound objects start.
            return Object.FindObjectsOfType<AudioController>().First(a => a.SoundClip != null && a.SoundClip.name == clip);
        }

        [Fact]
        public void DrumPlaysOnlyOnceItAndBothSticksAreHeld()
        {
            // The figure is made in the scene build, but Clips needs the SoundManager, so it runs
            // after Start.
            House.Start(() => Boy());
            House.Clips("drums");
            Drum drum = House.Prop("Drum", new Vector2(0, -3), null, go =>
            {
                Drum d = go.AddComponent<Drum>();
                d.soundName = "drums";
                d.sprites = new[] { House.Sprite(), House.Sprite() };
                d.drum = go.GetComponentInChildren<SpriteRenderer>(true);
                House.Child("Fx", go.transform, Vector3.zero).AddComponent<ParticleSystem>();
            }).GetComponent<Drum>();
            DrumStick l = House.Prop("StickL", new Vector2(-3, -2), null, go => go.AddComponent<DrumStick>(), 0.3f, 0.8f).GetComponent<DrumStick>();
            DrumStick r = House.Prop("StickR", new Vector2(3, -2), null, go => go.AddComponent<DrumStick>(), 0.3f, 0.8f).GetComponent<DrumStick>();
            // The sticks know the drum and each other, and the drum knows both sticks.
            drum.sticks = new[] { l, r };
            l.drum = r.drum = drum;
            l.stick = r;
            r.stick = l;
            Host.Step();
            AudioController ac = Ac("drums");
            GameObject fx = drum.GetComponentInChildren<ParticleSystem>(true).gameObject;

            House.Drag(new Vector2(-3, -2), Left);
            House.Drag(new Vector2(3, -2), Right);
            // Both sticks are held but the drum is not in the slot yet, so it stays silent.
            Assert.False(ac.IsPlaying);
            House.Drag(new Vector2(0, -3), Slot);
            // Sound and effect start only once the drum is in the instrument slot and both sticks
            // are in the hands.
            Assert.True(ac.IsPlaying && ac.Loop && fx.activeSelf);

            // Taking the right stick out of its hand stops both the sound and the effect.
            House.Drag(new Vector2(0.6f, 0), new Vector2(3, -3));
            Assert.False(ac.IsPlaying || fx.activeSelf);
            House.Drag(Slot, new Vector2(0, -3));
            House.Drag(new Vector2(0, -3.6f), Slot);
            // With only the left stick held the drum is accepted back into the slot but stays
            // silent until the right stick returns.
            Assert.True(drum.accepted);
            Assert.False(ac.IsPlaying);
            House.Drag(new Vector2(3, -3), Right);
            Assert.True(ac.IsPlaying && fx.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A drum kit worn by a figure throws out what its hands held, leaving a sound item passed on from them playing, and gives back pickable sticks when taken off.</summary>
        [Fact]
        public void DrumKitTakesTheHandsAndGivesBackItsSticks()
        {
            CharController a = null;
            // Figure a stands at (-3, 0), with hands at x -3.6 and -2.4; the second at (3, 0) has
            // its right hand at x 3.6.
            House.Start(() => { a = Boy(at: new Vector2(-3, 0)); Boy(at: new Vector2(3, 0)); });
            House.Clips("tune");
            House.Prop("Radio", new Vector2(-1, -3), null, go => go.AddComponent<GeneralSound>().audioClip = House.Clip("tune"), 0.3f, 0.3f);
            House.Prop("Cup", new Vector2(-2, -3), null, null, 0.3f, 0.3f);
            Instruments kit = House.Prop("Kit", new Vector2(2, -3), null, go =>
            {
                Instruments k = go.AddComponent<Instruments>();
                k.drumsNormal = House.Child("Normal", go.transform, Vector3.zero);
                k.drumsNeck = House.Child("Neck", go.transform, Vector3.zero);
                House.Child("NeckSprite", k.drumsNeck.transform, Vector3.zero).AddComponent<SpriteRenderer>();
                k.sticksContainer = House.Child("Sticks", go.transform, new Vector3(-0.5f, 0, 0)).AddComponent<Container>();
                k.particleEffect = go.AddComponent<ParticleSystem>();
                k.newBoxSize = new Vector2(1, 1);
            }, 2, 1).GetComponent<Instruments>();
            // Two sticks at x 1.4 and 1.6, placed under the kit's stick container.
            kit.stickContainer = new[] { -0.6f, -0.4f }.Select(x => House.Prop("drumstick", new Vector2(2 + x, -3), kit.sticksContainer.transform, null, 0.1f, 0.5f).transform).ToArray();
            Host.Step();
            AudioController ac = Ac("tune");

            // The radio goes into a's right hand and is then passed to the second figure's right
            // hand.
            House.Drag(new Vector2(-1, -3), new Vector2(-2.4f, 0));
            House.Drag(new Vector2(-2.4f, 0), new Vector2(3.6f, 0));
            Assert.Equal(1f, ac.Volume);
            House.Drag(new Vector2(-2, -3), new Vector2(-2.4f, 0));
            // The kit goes to a's instrument slot while the cup fills a's right hand; the second
            // stick lands in that hand and the radio held elsewhere keeps full volume.
            House.Drag(new Vector2(2.7f, -3), new Vector2(-3, -0.75f));
            Assert.Same(a.RightHand.container.transform, kit.stickContainer[1].parent);
            Assert.Equal(1f, ac.Volume);

            // Taking the kit off puts both sticks back under its stick container with their boxes
            // enabled, so they can be picked again.
            House.Drag(new Vector2(-3, -0.75f), new Vector2(2, -3));
            Assert.All(kit.stickContainer, t => Assert.True(t.parent == kit.sticksContainer.transform && t.GetComponent<BoxCollider2D>().enabled));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void XylophoneSendsItsSticksToTheHandsOnlyOnACharacter()
        {
            CharController boy = null;
            Container shelf = null;
            PickController cup = null;
            Xylophone x = null;
            House.Start(() =>
            {
                boy = Boy();
                // The cup starts in the boy's right hand, which the xylophone must clear.
                cup = House.Prop("Cup", Vector2.zero, boy.RightHand.container.transform, null, 0.3f, 0.3f);
                shelf = House.Slot("Shelf", new Vector2(4, 2), TagName.WallTable, null, 5, null, 2, 1);
                House.Prop("Xylophone", new Vector2(0, -3), null, go =>
                {
                    x = go.AddComponent<Xylophone>();
                    x.stick_right = House.Child("SR", go.transform, new Vector3(0, -1, 0)).transform;
                    x.stick_left = House.Child("SL", go.transform, new Vector3(0, -1, 0)).transform;
                });
            });

            // On a shelf the xylophone keeps its sticks and its full scale.
            House.Drag(new Vector2(0, -3), new Vector2(4, 2));
            Assert.Equal(shelf.transform, x.transform.parent);
            Assert.True(x.stick_right.parent == x.transform && x.stick_left.parent == x.transform);
            Assert.Equal(Vector3.one, x.transform.localScale);

            // In the instrument slot the sticks go to the matching hands, the xylophone shrinks to
            // 0.7 on x and y, and the cup leaves the hand free and dynamic.
            House.Drag(new Vector2(4, 2), Slot);
            Assert.Equal(boy.RightHand.container.transform, x.stick_right.parent);
            Assert.Equal(boy.LeftHand.container.transform, x.stick_left.parent);
            Assert.Equal(new Vector3(0.7f, 0.7f, 1), x.transform.localScale);
            Assert.Null(cup.transform.parent);
            Assert.False(cup.RigidbodyObj.isKinematic);

            // Dropping it elsewhere brings both sticks back under it.
            House.Drag(Slot, new Vector2(-4, -3));
            Assert.True(x.stick_right.parent == x.transform && x.stick_left.parent == x.transform);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void CdInTheBoomBoxPlaysAndStopsWhenTakenOut()
        {
            House.Start();
            House.Clips("song", "load cd into tape", "eject cd from tape");
            House.Slot("BoomBox", new Vector2(3, 0), TagName.BoomBox, null, 5, c =>
            {
                // The boom box slot carries BoomBox with a speaker Animator, and CDMachine.
                c.gameObject.AddComponent<BoomBox>().speackerAnim = c.gameObject.AddComponent<Animator>();
                c.gameObject.AddComponent<CDMachine>();
            }, 2, 1);
            PickController cd = House.Prop("CD", new Vector2(-3, 0), null, go => go.AddComponent<CD>().soundName = "song", 0.5f, 0.5f);
            Host.Step();
            // The song's controller sits under the CD, not on the boom box.
            AudioController song = cd.GetComponentInChildren<AudioController>();

            House.Drag(new Vector2(-3, 0), new Vector2(3, 0));
            Assert.True(Ac("load cd into tape").IsPlaying);
            // While the load sound plays the CD cannot be picked; after 1.1 seconds it can, and
            // the song loops.
            Assert.False(cd.BoxColliderObj.enabled);
            Host.Run(1.1f);
            Assert.True(cd.BoxColliderObj.enabled);
            Assert.True(song.IsPlaying && song.Loop);

            // Taking the CD out stops the song and plays the eject sound.
            House.Drag(new Vector2(3.1f, 0.15f), new Vector2(-3, -2));
            Assert.False(song.IsPlaying);
            Assert.True(Ac("eject cd from tape").IsPlaying);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A record plays only on a gramophone; the mic unmutes the voice of the figure at it; a second press on the recording mic stops it for good.</summary>
        [Fact]
        public void RecordPlaysOnGramophoneAndMicSingsInTheHoldersVoice()
        {
            House.Start();
            House.Clips("record", "singing_with_mic_-_fem_loop", "mic_singing_male_-_loop");
            Container spot = House.Slot("MicSpot", new Vector2(3, 2), TagName.StandingArea);
            // The mic is tied to the standing spot through cont.
            House.Make("Mic", new Vector2(3, 3), null, go => go.AddComponent<Mic>().cont = spot);
            CharController boy = Boy(CharController.CharacterType.TEENBOY, new Vector2(-3, 2));
            House.Slot("Shelf", new Vector2(-3, -3), TagName.WallTable);
            House.Slot("Gramophone", new Vector2(3, -3), TagName.Gramophone);
            PickController record = House.Prop("Record", new Vector2(0, -3), null, go =>
            {
                go.AddComponent<Animator>();
                go.AddComponent<RecordAnim>().audioName = "record";
            }, 0.5f, 0.5f);
            Host.Step();
            AudioController music = Ac("record"), fem = Ac("singing_with_mic_-_fem_loop"), male = Ac("mic_singing_male_-_loop");
            Animator anim = record.GetComponent<Animator>();

            // On a plain shelf the record neither plays nor sets the Play flag; only the
            // gramophone starts both, and leaving it stops both.
            House.Drag(new Vector2(0, -3), new Vector2(-3, -3));
            Assert.False(music.IsPlaying || anim.GetBool("Play"));
            House.Drag(new Vector2(-3, -3), new Vector2(3, -3));
            Assert.True(music.IsPlaying && anim.GetBool("Play"));
            House.Drag(new Vector2(3, -3), new Vector2(0, -3));
            Assert.False(music.IsPlaying || anim.GetBool("Play"));

            House.Drag(new Vector2(-3, 2), new Vector2(3, 2));
            Assert.Equal(spot.transform, boy.transform.parent);
            // The figure is a TEENBOY, so the male voice gets full volume and the female one stays
            // at 0.
            Assert.Equal((1f, 0f), (male.Volume, fem.Volume));
            House.Drag(new Vector2(3, 2), new Vector2(-2, 2));
            Assert.Equal((0f, 0f), (male.Volume, fem.Volume));

            MicRec rec = House.Prop("MicRec", Vector2.zero, null, go =>
            {
                MicRec m = go.AddComponent<MicRec>();
                m.MicOn = House.Child("On", go.transform, Vector3.zero);
                m.MicOn.SetActive(false);
                m.MicOff = House.Child("Off", go.transform, Vector3.zero);
                m.RecordedVoice = go.AddComponent<AudioSource>();
            }, 0.5f, 0.5f).GetComponent<MicRec>();
            // The first tap turns the mic on; a second tap a second later, then 2.5 seconds more,
            // leave it off and silent.
            House.Tap(Vector2.zero);
            Assert.True(rec.MicOn.activeSelf);
            Host.Run(1f);
            House.Tap(Vector2.zero);
            Host.Run(2.5f);
            Assert.False(rec.RecordedVoice.isPlaying || rec.MicOn.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A glove and a trumpet given to a figure at the scene root take the pose of their hands; over a chair the trumpet takes its right hand's seated offset.</summary>
        [Fact]
        public void GloveAndTrumpetInTheHandsOfAFreeFigure()
        {
            CharController boy = null;
            House.Start(() => boy = Boy());
            House.Slot("Chair", new Vector2(3, 2), TagName.SittingArea, null, 5, null, 2, 2);
            // The right hand's container is tagged RightHand before any gesture.
            boy.RightHand.container.tag = "RightHand";
            PickController glove = House.Prop("Glove", new Vector2(-3, -3), null, go => go.AddComponent<Glove>(), 0.3f, 0.3f);
            GreenTrump trumpet = House.Prop("Trumpet", new Vector2(3, -3), null, go => go.AddComponent<GreenTrump>().particleEffects = go.AddComponent<ParticleSystem>(), 0.3f, 0.3f).GetComponent<GreenTrump>();
            Host.Step();
            House.Drag(new Vector2(-3, -3), Left);
            House.Drag(new Vector2(3, -3), Right);
            // In the left hand the glove's sprite child is flipped on x, while the trumpet in the
            // right hand flips its own transform and emits particles.
            Assert.Equal(new Vector3(-1, 1, 1), glove.transform.GetChild(0).localScale);
            Assert.Equal(new Vector3(-1, 1, 1), trumpet.transform.localScale);
            Assert.True(trumpet.particleEffects.enableEmission);
            // Dragging the figure from the origin onto the chair moves the trumpet to a new local
            // position on the seated figure.
            House.Drag(Vector2.zero, new Vector2(3, 2));
            Assert.Equal((0.089f, -0.3099f), (trumpet.transform.localPosition.x, trumpet.transform.localPosition.y));
            Assert.Empty(Host.Exceptions);
        }
    }
}
