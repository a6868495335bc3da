/*
 * Builds a Lickster play-mode view in code, fills its private fields with child objects and asset
 * roots, and runs a Zenject scene context whose installer supplies the view's settings and the
 * audio player. Main then calls the view's methods in a fixed order and, after each group, prints
 * what the score label, goal, conveyor gestures, hit effects, score bonuses and played sounds
 * show. The static _scene is set at the start of Main and read by Show, and the context must have
 * run before the view is driven.
 */
using System;
using System.IO;
using System.Linq;
using Common;
using Lickster;
using Lickster.Effects;
using UnityEngine;
using Zenject;

namespace LicksterExample
{
    /// <summary>
    /// What the caller's container gives the view: its settings and the audio player.
    /// </summary>
    public class LicksterInstaller : MonoInstaller
    {
        /// <summary>
        /// Assigned by LicksterScene before the context runs, because InstallBindings reads it
        /// then.
        /// </summary>
        public PlayModeView.Settings Settings;

        public override void InstallBindings()
        {
            Container.BindInstance(Settings);
            // Each install binds a new default AudioPlayer.Settings; only the view settings come
            // from outside.
            Container.BindInstance(new AudioPlayer.Settings());
            // FromComponentInHierarchy looks the player up in the loaded scene, and AsSingle
            // shares that one instance with everything that injects it.
            Container.Bind<AudioPlayer>().FromComponentInHierarchy().AsSingle();
        }
    }

    /// <summary>
    /// The scene Unity would load: the view with its sprites, labels, conveyor, goal and effect
    /// prefabs, an audio player, and a context running the installer.
    /// </summary>
    public sealed class LicksterScene
    {
        public readonly PlayModeView View;
        public readonly PlayModeView.Settings Settings;
        public readonly UILabel Score;
        public readonly Transform Conveyor, Goal, ScoreBonus;

        public LicksterScene()
        {
            // Created before the context runs so the hierarchy lookup in the installer finds it.
            new GameObject("Audio").AddComponent<AudioPlayer>();
            // The view comes first because Child parents every part under View.transform.
            View = new GameObject("PlayMode").AddComponent<PlayModeView>();
            Score = Child("Score").AddComponent<UILabel>();
            Conveyor = Child("Conveyor").transform;
            Goal = Child("Goal").transform;
            ScoreBonus = Child("ScoreBonus").transform;
            // The string names must match the view's private fields exactly.
            Host.SetField(View, "_message", Child("Message").AddComponent<UISprite>());
            Host.SetField(View, "_background", Child("Background").AddComponent<UI2DSprite>());
            Host.SetField(View, "_fruit", Child("Fruit").AddComponent<UI2DSprite>());
            Host.SetField(View, "_score", Score);
            Host.SetField(View, "_conveyor", Conveyor);
            Host.SetField(View, "_goal", Goal);
            Host.SetField(View, "_scoreBonus", ScoreBonus.gameObject);
            // The gesture prefab's sprite is named "gesture", which is how Show labels conveyor
            // gestures.
            var gesture = Host.Asset("Gesture");
            gesture.AddComponent<UISprite>().spriteName = "gesture";
            Host.SetField(View, "_gesturePrefab", gesture);
            Host.SetField(View, "_gestureEffect", Host.Asset("GestureEffect").AddComponent<GestureView>().gameObject);
            Host.SetField(View, "_scoreEffect", Host.Asset("ScoreEffect").AddComponent<ScorePlusEffect>().gameObject);

            // One curve from (0,0) to (1,1) serves both the opening and the regular easing.
            var ease = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            Settings = new PlayModeView.Settings
            {
                EaseBegin = ease, Ease = ease,
                LickingSounds = Clips("lick1", "lick2"), Oh = Clips("oh1", "oh2"), OhYeah = Clips("ohYeah1", "ohYeah2")
            };
            // The installer takes the same Settings object the scene exposes, so tests can read
            // what the view was given.
            var installer = new GameObject("Installer").AddComponent<LicksterInstaller>();
            installer.Settings = Settings;
            var context = new GameObject("SceneContext").AddComponent<SceneContext>();
            context.Installers.Add(installer);
            // Running the context installs the bindings and injects the view.
            context.Run();
        }

        private GameObject Child(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(View.transform, false);
            return child;
        }

        private static AudioClip[] Clips(params string[] names)
        {
            // Each clip is 4410 mono samples at 44100 Hz, so a tenth of a second; its name is what
            // Show prints among sounds played.
            return names.Select(name => AudioClip.Create(name, 4410, 1, 44100, false)).ToArray();
        }

        /// <summary>
        /// The gestures on the conveyor, oldest first (pooled sprites that are not hit effects).
        /// </summary>
        public Transform[] Gestures()
        {
            // Hit effects also carry a UISprite, so those with a GestureView are dropped to leave
            // only the conveyor's gestures.
            return Conveyor.GetComponentsInChildren<UISprite>().Where(x => x.GetComponent<GestureView>() == null).Select(x => x.transform).ToArray();
        }
    }

    public static class Program
    {
        private static LicksterScene _scene;

        public static void Main()
        {
            _scene = new LicksterScene();
            var view = _scene.View;

            // Create comes before Add so the view is set up before gestures are placed on the
            // conveyor.
            view.Create();
            Show("Create()");
            view.Add(100f, 30f);
            view.Add(250f, -45f);
            view.Add(400f, 10f);
            Show("Add(100, 30), Add(250, -45), Add(400, 10)");
            view.Good();
            Show("Good()");
            view.Bad();
            Show("Bad()");
            view.SetScore(10);
            view.AddScore(5);
            Show("SetScore(10), AddScore(5)");
            view.SetGoal(0.5f);
            view.Yeah();
            view.Oh();
            // Runs the host for one second, so the last snapshot shows what Yeah and Oh leave
            // after that time.
            Host.Run(1f);
            Show("SetGoal(0.5), Yeah(), Oh(), one second later");
        }

        private static void Show(string step)
        {
            Console.WriteLine("> " + step);
            // localEulerAngles.z is reported between 0 and 360, so a rotation of -45 degrees
            // prints as 315.
            Console.WriteLine("  score \"" + _scene.Score.text + "\", goal x " + _scene.Goal.localPosition.x + ", conveyor: "
                + string.Join(", ", _scene.Gestures().Select(x => "y " + x.localPosition.y + " at " + x.localEulerAngles.z + "°")));
            // Hit effects are looked for under the conveyor and score bonuses under ScoreBonus,
            // and both are listed together.
            var effects = _scene.Conveyor.GetComponentsInChildren<GestureView>()
                .Select(x => x.GetComponent<UISprite>().spriteName + " at y " + x.transform.localPosition.y + ", " + x.transform.localEulerAngles.z + "°")
                .Concat(_scene.ScoreBonus.GetComponentsInChildren<UILabel>().Select(x => "\"" + x.text + "\""));
            Console.WriteLine("  effects: " + string.Join(", ", effects) + "; sounds played: " + string.Join(", ", Host.Played.Select(x => x.name)));
        }
    }
}
