/*
 * Builds the Questbox scene in code without running it. It creates a main camera, the UI root,
 * audio and music players, a game room, and a room controller with a background, a fade and one
 * room asset per entry of Rooms. A settings asset holds every UI window. A SceneContext carries
 * that settings installer, QuestboxInstaller and the ads installer. Small helpers give a common
 * shape to every part: Node parents and positions objects, Button adds a BoxCollider, and Set
 * assigns private fields from name-value pairs. Player runs Context, then reads the public fields
 * to find, tap and describe what is shown.
 */
using System.Collections.Generic;
using Common;
using Questbox.Components;
using Questbox.Gameplay;
using Questbox.Helpers;
using Questbox.Installers;
using Questbox.Settings;
using UnityEngine;
using UnityEngine.Events;
using Widgets;
using Zenject;
using Ui = Questbox.Ui;

namespace Questbox.Example
{
    /// <summary>
    /// Builds in code the scene Unity would load: what the inspector would hold is set with
    /// Host.SetField, the prefabs are Host.Asset roots.
    /// </summary>
    public class QuestboxScene
    {
        // The rooms, in level order: name, the dialog its button opens (none: the curbstone's digits
        // are in the room), the tag its lock fires and the password its trigger gives.
        public static readonly (string Name, DialogOpener.Dialogs? Dialog, string Tag, string Password)[] Rooms =
        {
            ("Keypad", DialogOpener.Dialogs.Codelock, "CodeLock", "2580"),
            ("Safe", DialogOpener.Dialogs.CodelockOther, "CodeOther", "7391"),
            ("Curbstone", null, "CurbstoneLock", "314"),
            ("Door", DialogOpener.Dialogs.DoorLock, "DoorLock", "102"),
            ("Compass", DialogOpener.Dialogs.Compass, "CompassLock", "NES"),
            ("Wires", DialogOpener.Dialogs.Wires, "WiresLock", ""),
            ("Rings", DialogOpener.Dialogs.Ring, "RingLock", ""),
        };

        /// <summary>
        /// The game screen gets one slot per backpack stack, so the two counts always match.
        /// </summary>
        public const int Cells = Backpack.StackContainer.Capacity;

        public SceneContext Context;
        public UIRoot Interface;
        public GameRoom Room;
        public RoomController Controller;
        /// <summary>
        /// The wall renderer of the shared background, read by Player to name the wall sprite.
        /// </summary>
        public SpriteRenderer Wall;
        public Fade Fade;

        public QuestboxScene()
        {
            // The MainCamera tag lets Camera.main find this camera, which Player uses to turn
            // world points into screen taps.
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            var lens = camera.AddComponent<Camera>();
            lens.orthographic = true;
            // An orthographic size of 5 shows ten world units from top to bottom, centred on the
            // origin.
            lens.orthographicSize = 5;

            Interface = new GameObject("UIRoot").AddComponent<UIRoot>();
            new GameObject("Audio").AddComponent<AudioPlayer>();
            new GameObject("Music").AddComponent<MusicPlayer>();
            Room = new GameObject("GameRoom").AddComponent<GameRoom>();

            var controller = new GameObject("RoomController");
            var background = Node(controller, "Background").AddComponent<RoomBackground>();
            // Each entry is a field name; Substring(1) drops the underscore to name the node, so
            // "_wall" becomes "wall".
            foreach (var part in new[] { "_wall", "_floor", "_door", "_plinthLeft", "_plinthRight" })
            {
                Set(background, part, Node(background.gameObject, part.Substring(1)).AddComponent<SpriteRenderer>());
            }
            // Child 0 is the wall because "_wall" comes first in the loop; reordering that list
            // changes what Wall holds.
            Wall = background.transform.GetChild(0).GetComponent<SpriteRenderer>();
            Fade = Node(controller, "Fade").AddComponent<Fade>();
            var rooms = ScriptableObject.CreateInstance<RoomsData>();
            var levels = new List<RoomScene>();
            foreach (var room in Rooms)
            {
                // levels.Count is read before the add, so the rooms get indexes 0 to 6 in Rooms
                // order.
                levels.Add(BuildRoom(levels.Count, room.Name, room.Dialog, room.Tag, room.Password));
            }
            Set(rooms, "_levels", levels.ToArray());
            Controller = controller.AddComponent<RoomController>();
            // Set takes alternating field names and values, here three pairs on the controller.
            Set(Controller, "_levelSwapSound", Clip("swap"), "_rooms", rooms, "_fade", Fade);

            var settings = ScriptableObject.CreateInstance<QuestboxSettings>();
            // One clip named "click" is the sound every button plays when pressed.
            Set(settings, "_windows", Windows(), "_buttonSettings", new Button.Settings { SoundOnPressed = Clip("click") },
                "_musicSettings", new MusicPlayer.Settings { Music = Clip("music") });

            var scene = new GameObject("SceneContext");
            var installer = scene.AddComponent<QuestboxInstaller>();
            Set(installer, "_roomController", Controller, "_interface", Interface);
            Context = scene.AddComponent<SceneContext>();
            // The settings installer is added alongside the two MonoInstallers before Run.
            Context.ScriptableObjectInstallers.Add(settings);
            Context.Installers.Add(installer);
            Context.Installers.Add(scene.AddComponent<Acme.Advertise.AdsInstaller>());
        }

        // A second of silence: placeholder sound, recorded by name when played.
        static AudioClip Clip(string name)
        {
            return AudioClip.Create(name, 44100, 1, 44100, false);
        }

        static void Set(object target, params object[] fields)
        {
            // Names sit at even indexes and values at odd ones; an odd count throws
            // IndexOutOfRangeException when it reads past the last name.
            for (int i = 0; i < fields.Length; i += 2)
            {
                Host.SetField(target, (string)fields[i], fields[i + 1]);
            }
        }

        static GameObject Node(GameObject parent, string name, float x = 0, float y = 0)
        {
            // Parented before any component is added, so parts of an asset never wake in the scene.
            var node = new GameObject(name);
            // Parenting first makes the given x and y local to the parent.
            node.transform.parent = parent.transform;
            node.transform.localPosition = new Vector3(x, y, 0);
            return node;
        }

        static T View<T>(string name) where T : Component
        {
            return Host.Asset(name).AddComponent<T>();
        }

        // A UI button: NGUI clicks what has a collider; a label or sprite under it tells its state.
        static GameObject Button(Component parent, string name, float x = 0, float y = 0)
        {
            var button = Node(parent.gameObject, name, x, y);
            // A 3D BoxCollider is what NGUI clicks and what Player treats as a button.
            button.AddComponent<BoxCollider>();
            return button;
        }

        static PushButton Push(Component parent, string name)
        {
            return Button(parent, name).AddComponent<PushButton>();
        }

        static UILabel Label(Component parent, string name, string text)
        {
            var label = Node(parent.gameObject, name).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        static UISprite Sprite(Component parent, string name, float x = 0, float y = 0)
        {
            var sprite = Node(parent.gameObject, name, x, y).AddComponent<UISprite>();
            // The sprite name is the lower-case node name, so "Locked" shows as "locked".
            sprite.spriteName = name.ToLowerInvariant();
            return sprite;
        }

        static UnityEvent Calls(Object target, string method, object argument = null)
        {
            var calls = new UnityEvent();
            calls.AddPersistentListener(target, method, argument);
            return calls;
        }

        static Windows Windows()
        {
            var menu = View<Ui.Menu>("Menu");
            // The settings button is named "Options" in the hierarchy, which is the name a tap
            // uses.
            Set(menu, "_play", Push(menu, "Play"), "_levels", Push(menu, "Levels"), "_settings", Push(menu, "Options"));

            var levels = View<Ui.Levels>("Levels");
            var buttons = new Widgets.LevelButton[Rooms.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                // Buttons are named Level1 to Level7, one per room, each with an empty Number
                // label and a Locked sprite.
                buttons[i] = Button(levels, "Level" + (i + 1)).AddComponent<Widgets.LevelButton>();
                Set(buttons[i], "_label", Label(buttons[i], "Number", ""), "_disabled", Sprite(buttons[i], "Locked").gameObject);
            }
            Set(levels, "_back", Push(levels, "Back"), "_levels", buttons);

            var options = View<Ui.Options>("Options");
            Set(options, "_back", Push(options, "Back"), "_sound", Toggle(options, "Sound"), "_music", Toggle(options, "Music"));

            var game = View<Ui.Game>("Game");
            var cells = new Ui.Cell[Cells];
            for (int i = 0; i < Cells; i++)
            {
                // Each slot holds a button named CellN with an Icon sprite and a Selected sprite
                // under it.
                cells[i] = Node(game.gameObject, "Slot" + (i + 1)).AddComponent<Ui.Cell>();
                var button = Push(cells[i], "Cell" + (i + 1));
                Set(cells[i], "_button", button, "_icon", Sprite(button, "Icon"), "_mark", Sprite(button, "Selected"));
            }
            Set(game, "_pause", Push(game, "Pause"), "_fade", Sprite(game, "Shade"), "_cells", cells);

            var pause = View<Ui.Pause>("Pause");
            Set(pause, "_back", Push(pause, "Resume"), "_options", Push(pause, "Options"), "_menu", Push(pause, "Menu"));

            var end = View<Ui.LevelEnd>("LevelEnd");
            Set(end, "_continue", Push(end, "Continue"), "_menu", Push(end, "Menu"));

            // The lock windows are built here too, so every dialog a quest button opens is present
            // in the settings.
            return new Windows
            {
                Menu = menu, Levels = levels, Options = options, Game = game, Pause = pause, LevelEnd = end,
                CodelockView = CodeLock(), RingLock = RingLock(), DoorLock = DoorLock(), WiresLock = WiresLock(),
                CompassLock = CompassLock(),
            };
        }

        // The toggle's first child is the "off" mark it fades out when on.
        static ToggleButton Toggle(Component parent, string name)
        {
            var toggle = Button(parent, name);
            // The Off sprite is added before the ToggleButton component, so that child already
            // exists when the component is attached.
            Sprite(toggle.transform, "Off");
            return toggle.AddComponent<ToggleButton>();
        }

        static Ui.CodeLock CodeLock()
        {
            var view = View<Ui.CodeLock>("CodeLock");
            var keys = new GameObject[10];
            for (int i = 0; i < keys.Length; i++)
            {
                // Key0 to Key9 sit at the index equal to their digit in _nums.
                keys[i] = Button(view, "Key" + i);
            }
            Set(view, "_back", Button(view, "Back"), "_reset", Button(view, "Reset"), "_nums", keys,
                "_screen", Label(view, "Screen", ""));
            return view;
        }

        // Each ring starts turned a number of quarters: one, two and three taps bring them to zero.
        static Ui.RingLock RingLock()
        {
            var view = View<Ui.RingLock>("RingLock");
            Set(view, "_background", Button(view, "Back"));
            foreach (var (field, name, angle) in new[] { ("_outerRing", "Outer", 90f), ("_middleRing", "Middle", 180f), ("_innerRing", "Inner", 270f) })
            {
                var ring = Button(view, name);
                // The rings start at 90, 180 and 270 degrees around z.
                ring.transform.localRotation = Quaternion.Euler(0, 0, angle);
                Set(view, field, ring);
            }
            return view;
        }

        static global::DoorLock DoorLock()
        {
            var view = View<global::DoorLock>("DoorLock");
            var pins = new Ui.Pin[3];
            for (int i = 0; i < pins.Length; i++)
            {
                // The pins sit at x -100, 0 and 100 along a row.
                pins[i] = Button(view, "Pin" + (i + 1), 100 * i - 100).AddComponent<Ui.Pin>();
            }
            Set(view, "_background", Button(view, "Back"), "_pins", pins);
            return view;
        }

        static Ui.WiresLock WiresLock()
        {
            var view = View<Ui.WiresLock>("WiresLock");
            Set(view, "_background", Button(view, "Back"));
            foreach (var colour in new[] { "Red", "Blue", "Green", "Yellow" })
            {
                // A "red connected" label and the others like it start hidden.
                var on = Label(view, colour + "On", colour.ToLowerInvariant() + " connected").gameObject;
                on.SetActive(false);
                // Field names come from the lower-case colour, such as "_redHole", "_redWire" and
                // "_redWireOn".
                Set(view, "_" + colour.ToLowerInvariant() + "Hole", Button(view, colour + "Hole"),
                    "_" + colour.ToLowerInvariant() + "Wire", Button(view, colour + "Wire"),
                    "_" + colour.ToLowerInvariant() + "WireOn", on);
            }
            return view;
        }

        // A centre and four points around it; a point's neighbours are the centre and the points
        // beside it, so north and south (east and west) are not neighbours.
        static Ui.CompassLock CompassLock()
        {
            var view = View<Ui.CompassLock>("CompassLock");
            var background = Button(view, "Back");
            var names = new[] { "Center", "N", "E", "S", "W" };
            // Places line up with names by index: the centre at the origin and each point 100
            // units away in its direction.
            var places = new[] { Vector2.zero, new Vector2(0, 100), new Vector2(100, 0), new Vector2(0, -100), new Vector2(-100, 0) };
            var points = new CompassPoint[names.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Button(view, names[i], places[i].x, places[i].y).AddComponent<CompassPoint>();
            }
            for (int i = 0; i < points.Length; i++)
            {
                // The centre's neighbours are all four points. For the others, i%4+1 and (i+2)%4+1
                // give the two points beside it: N at 1 gets E at 2 and W at 4, and W at 4 gets N
                // at 1 and S at 3.
                var neighbours = i == 0 ? new List<CompassPoint>(points[1..])
                    : new List<CompassPoint> { points[0], points[i % 4 + 1], points[(i + 2) % 4 + 1] };
                // A point's character is the first letter of its name, so the centre gives "C" and
                // the password "NES" spells north, east and south.
                Set(points[i], "_character", names[i].Substring(0, 1), "_neighbours", neighbours);
            }
            // The ball and the start point are both the centre, so the ball starts there.
            Set(view, "_background", background, "_ball", Sprite(view, "Ball").gameObject, "_points", points, "_startPoint", points[0]);
            return view;
        }

        // A room asset: its background, the trigger holding the password whose event ends the room,
        // and a quest button opening its lock (the curbstone room: ten digit buttons instead).
        static RoomScene BuildRoom(int index, string name, DialogOpener.Dialogs? dialog, string tag, string password)
        {
            var room = View<RoomScene>(name);
            // The indexes vary by room; for Compass at index 4 this gives wall 4, floor 0 and door
            // 1.
            Set(room, "_background", new RoomBackground.Background { Wall = index, Floor = index % 2, Door = index % 3 });
            var trigger = Node(room.gameObject, "Trigger").AddComponent<LockTrigger>();
            // The trigger's event ends the room through its EndLevel method.
            Set(trigger, "_password", password, "_triggerTag", tag, "_event", Calls(room, "EndLevel"));
            if (dialog != null)
            {
                // One 3-unit quest button at the room's centre opens the dialog named in Rooms.
                var button = Quest(room, name, 0, 0, 3);
                var opener = button.gameObject.AddComponent<DialogOpener>();
                Set(opener, "_dialogs", dialog.Value);
                Set(button, "_event", Calls(opener, "OpenDialog"));
                return room;
            }
            // Only rooms without a dialog reach this point; in Rooms that is Curbstone.
            var curbstone = Node(room.gameObject, "Lock").AddComponent<CurbstoneLock>();
            for (int i = 0; i < 10; i++)
            {
                // x runs from -6.75 to 6.75 in steps of 1.5 at y -3, and with a size of 1.2 this
                // leaves a 0.3-unit gap between stones.
                var digit = Quest(room, "Stone" + i, 1.5f * i - 6.75f, -3, 1.2f);
                // Each stone sends its own digit as a string, for example "3" for Stone3.
                Set(digit, "_event", Calls(curbstone, "SendNumber", i.ToString()));
            }
            return room;
        }

        // A button in the room, tapped in the world through its collider.
        static QuestButton Quest(Component room, string name, float x, float y, float size)
        {
            var button = Node(room.gameObject, name, x, y).AddComponent<QuestButton>();
            // The size is the square tap area in world units: 3 for a lock button and 1.2 for a
            // stone.
            button.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
            return button;
        }
    }
}
