using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Questbox.Example
{
    /// <summary>
    /// Starts the scene and plays it as a player would: taps objects by name or world points, waits,
    /// and looks at what is shown.
    /// </summary>
    public class Player
    {
        public readonly QuestboxScene Scene;
        int _heard;

        public Player(string prefs = null)
        {
            Host.Reset();
            if (prefs != null)
            {
                PlayerPrefs.FilePath = prefs;
            }
            Scene = new QuestboxScene();
            Scene.Context.Run();
            Host.Frame();
        }

        public string Do(string line)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.Length == 0 ? "" : words[0])
                {
                    case "tap":
                        return words.Length == 2 && Tap(words[1]) ? null : "nothing visible is named " + words.ElementAtOrDefault(1);
                    case "touch":
                        var xy = words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
                        Touch(xy[0], xy[1]);
                        return null;
                    case "wait":
                        Host.Run(Number(words[1]));
                        return null;
                    case "look":
                        return Look();
                    default:
                        return "commands: tap NAME, touch X Y, wait SECONDS, look, quit";
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                return "commands: tap NAME, touch X Y, wait SECONDS, look, quit";
            }
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The open screens: the active windows under the UI root, oldest first.
        /// </summary>
        public IEnumerable<GameObject> Screens()
        {
            return Children(Scene.Interface.transform).Where(t => t.gameObject.activeSelf).Select(t => t.gameObject);
        }

        public static string Name(GameObject go)
        {
            return go.name.Replace("(Clone)", "").Trim();
        }

        /// <summary>
        /// The visible object of that name: in the top screen first, then in the room.
        /// </summary>
        public GameObject Find(string name)
        {
            var ui = Screens().Reverse().SelectMany(s => Walk(s.transform));
            var room = Walk(Scene.Room.transform).Where(t => t.GetComponent<Collider2D>() != null);
            return ui.Concat(room).Select(t => t.gameObject).FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// A UI object is clicked as NGUI's camera would; a room object is tapped at its screen point.
        /// </summary>
        public bool Tap(string name)
        {
            var target = Find(name);
            if (target == null)
            {
                return false;
            }
            if (target.GetComponent<Collider2D>() != null)
            {
                Host.Tap(Camera.main.WorldToScreenPoint(target.transform.position));
            }
            else
            {
                UICamera.Click(target);
                Host.Frame();
            }
            return true;
        }

        public void Touch(float x, float y)
        {
            Host.Tap(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        }

        public bool BannerUp
        {
            get { return Scene.Context.Container.Resolve<Acme.Advertise.BannerStandIn>().IsShown; }
        }

        /// <summary>
        /// The names of the clips played since the last call.
        /// </summary>
        public List<string> Sounds()
        {
            var sounds = Host.Played.Skip(_heard).Select(clip => clip.name).ToList();
            _heard = Host.Played.Count;
            return sounds;
        }

        /// <summary>
        /// One line per open screen (its free labels, then its buttons with what is shown on them),
        /// then the room with what can be tapped in it, the banner and the sounds since the last look.
        /// </summary>
        public string Look()
        {
            var text = new StringBuilder();
            foreach (var screen in Screens())
            {
                var (labels, buttons) = Show(screen);
                text.AppendLine(Name(screen) + ": " + string.Concat(labels.Select(l => "\"" + l + "\" ")) + "| " + string.Join(", ", buttons));
            }
            var room = Scene.Controller.CurrentRoom;
            var fade = Scene.Fade.GetComponent<SpriteRenderer>();
            text.AppendLine("room: " + (room == null ? "none" : Name(room.gameObject) + " [" + string.Join(", ", Walk(room.transform)
                .Where(t => t.gameObject.activeInHierarchy && t.GetComponent<Collider2D>() != null).Select(t => t.name)) + "], wall " + (Scene.Wall.sprite == null ? "none" : Scene.Wall.sprite.name)
                + (fade.gameObject.activeInHierarchy ? ", fade " + fade.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "")));
            text.AppendLine("banner: " + (BannerUp ? "up" : "down"));
            text.Append("sounds: " + string.Join(" ", Sounds()));
            return text.ToString();
        }

        /// <summary>
        /// What a screen shows: its labels outside buttons, and its buttons as Name[marks].
        /// </summary>
        public (List<string> Labels, List<string> Buttons) Show(GameObject screen)
        {
            var shown = (new List<string>(), new List<string>());
            foreach (var child in Children(screen.transform))
            {
                Describe(child, shown.Item1, shown.Item2);
            }
            return shown;
        }

        void Describe(Transform t, List<string> labels, List<string> buttons)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            if (t.GetComponent<BoxCollider>() != null)
            {
                buttons.Add(Button(t));
                return;
            }
            var label = Shown(t);
            if (label != null && t.GetComponent<UILabel>() != null)
            {
                labels.Add(label);
            }
            foreach (var child in Children(t))
            {
                Describe(child, labels, buttons);
            }
        }

        // A button's name, and in brackets what shows on it: its labels and sprites, a pin's
        // position, a ring's angle, the compass ball.
        string Button(Transform t)
        {
            var marks = Walk(t).Skip(1).Where(part => part.gameObject.activeInHierarchy).Select(Shown).Where(m => m != null).ToList();
            var pin = t.GetComponent<Ui.Pin>();
            if (pin != null)
            {
                marks.Add("at " + pin.Position);
            }
            if (Mathf.Abs(Mathf.DeltaAngle(t.eulerAngles.z, 0)) > 0.5f)
            {
                marks.Add("@" + Mathf.RoundToInt(t.eulerAngles.z));
            }
            var ball = Children(t.parent).FirstOrDefault(s => s.name == "Ball");
            if (t.GetComponent<CompassPoint>() != null && ball != null && (ball.localPosition - t.localPosition).magnitude < 1)
            {
                marks.Add("ball");
            }
            return t.name + (marks.Count == 0 ? "" : "[" + string.Join(" ", marks) + "]");
        }

        static string Shown(Transform t)
        {
            var widget = t.GetComponent<UIWidget>();
            var label = widget as UILabel;
            var sprite = widget as UISprite;
            var text = label != null ? label.text : sprite != null ? sprite.spriteName : null;
            return widget != null && widget.color.a > 0 && !string.IsNullOrEmpty(text) ? text : null;
        }

        static IEnumerable<Transform> Children(Transform t)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                yield return t.GetChild(i);
            }
        }

        static IEnumerable<Transform> Walk(Transform t)
        {
            return Children(t).SelectMany(Walk).Prepend(t);
        }
    }
}
