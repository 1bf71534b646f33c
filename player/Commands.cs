using System;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Com;
using Assets.Scripts.Com.Services;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The typed commands: tap NAME, drag NAME TARGET (an object, or left/right/up/down), back, wait SECONDS, answer yes|no|ok, quit.
    /// After each one the clock runs on a little, then a line says what is on screen.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Seconds the clock runs after each command, so its effects show.
        /// </summary>
        public static float SettleSeconds = 0.5f;

        private const float DragSeconds = 0.5f;

        private const string Help = "Commands: tap NAME | drag NAME TARGET|left|right|up|down | back | wait SECONDS | answer yes|no|ok | quit";

        /// <summary>
        /// Runs one line. Returns false once the session should end (quit, or the game quit).
        /// </summary>
        public static bool Execute(string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                    return false;
                case "tap":
                    if (words.Length == 2)
                    {
                        var target = Find(words[1]);
                        if (target != null)
                        {
                            EngineHost.Tap(target);
                        }
                    }
                    else
                    {
                        Console.WriteLine(Help);
                    }
                    break;
                case "drag":
                    if (words.Length == 3)
                    {
                        var item = Find(words[1]);
                        if (item != null)
                        {
                            Vector3 to;
                            if (DragTarget(item, words[2], out to))
                            {
                                EngineHost.Drag(item, to, DragSeconds);
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine(Help);
                    }
                    break;
                case "back":
                    EngineHost.PressKey(KeyCode.Escape);
                    break;
                case "wait":
                    float seconds;
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        EngineHost.RunFor(seconds);
                    }
                    else
                    {
                        Console.WriteLine(Help);
                    }
                    break;
                case "answer":
                    if (words.Length != 2 || !Answer(words[1].ToLowerInvariant()))
                    {
                        Console.WriteLine("No such dialog open. " + Help);
                    }
                    break;
                default:
                    Console.WriteLine(Help);
                    return true;
            }
            EngineHost.RunFor(SettleSeconds);
            Console.WriteLine(Describe());
            return !EngineHost.QuitRequested;
        }

        /// <summary>
        /// The active object of that name (or a copy of it), one with an enabled collider first.
        /// </summary>
        public static GameObject Find(string name)
        {
            var found = UnityEngine.Object.FindObjectsOfType<Transform>()
                .Select(a => a.gameObject)
                .Where(a => a.name == name || a.name == name + "(Clone)")
                .OrderBy(a => IsTouchable(a) ? 0 : 1)
                .FirstOrDefault();
            if (found == null)
            {
                Console.WriteLine("Nothing named " + name + " on screen.");
            }
            return found;
        }

        /// <summary>
        /// The level, the batteries, the objects a person can tap or drag (those with an enabled
        /// collider; room items marked when broken), the question of an open parental gate and the
        /// system dialogs waiting for an answer.
        /// </summary>
        public static string Describe()
        {
            var names = UnityEngine.Object.FindObjectsOfType<Collider>()
                .Select(a => a.gameObject)
                .Where(IsTouchable)
                .Select(a => a.name.Replace("(Clone)", "") + (IsBroken(a) ? "(broken)" : ""))
                .Distinct()
                .OrderBy(a => a, StringComparer.Ordinal);
            var text = "[" + Application.loadedLevelName + "] batteries " + CurrencyController.CurrencyCount
                + " | " + string.Join(" ", names.ToArray());
            foreach (var gate in UnityEngine.Object.FindObjectsOfType<ParentalControlWindow>())
            {
                if (((Collider)gate.Get("_collider")).enabled)
                {
                    text += Environment.NewLine + "Parental gate asks: " + ((tk2dTextMesh)gate.Get("_questionLabel")).text
                        + " (typed so far: " + ((tk2dTextMesh)gate.Get("_answerLabel")).text + ")";
                }
            }
            foreach (var dialog in AndroidDialog.Open)
            {
                text += Environment.NewLine + "Dialog \"" + dialog.Title + "\": " + dialog.Message
                    + " (answer yes = " + dialog.Yes + ", answer no = " + dialog.No + ")";
            }
            foreach (var message in AndroidMessage.Open)
            {
                text += Environment.NewLine + "Message \"" + message.Title + "\": " + message.Message + " (answer ok)";
            }
            return text;
        }

        /// <summary>
        /// The target object's position, or a page width to the left, right, up or down (to scroll).
        /// </summary>
        private static bool DragTarget(GameObject item, string target, out Vector3 position)
        {
            var from = item.transform.position;
            switch (target.ToLowerInvariant())
            {
                case "left":
                    position = from + new Vector3(-Parts.PageWidth, 0, 0);
                    return true;
                case "right":
                    position = from + new Vector3(Parts.PageWidth, 0, 0);
                    return true;
                case "up":
                    position = from + new Vector3(0, Parts.PageWidth, 0);
                    return true;
                case "down":
                    position = from + new Vector3(0, -Parts.PageWidth, 0);
                    return true;
            }
            var to = Find(target);
            position = to != null ? to.transform.position : from;
            return to != null;
        }

        /// <summary>
        /// An enabled collider on an object that is not shrunk to nothing (hidden).
        /// </summary>
        private static bool IsTouchable(GameObject go)
        {
            var collider = go.GetComponent<Collider>();
            var scale = go.transform.lossyScale;
            return collider != null && collider.enabled && scale.x != 0 && scale.y != 0;
        }

        /// <summary>
        /// A room item shows its "Broken" child while broken.
        /// </summary>
        private static bool IsBroken(GameObject go)
        {
            var broken = go.transform.Find("Broken");
            return broken != null && broken.gameObject.activeSelf;
        }

        /// <summary>
        /// Answers the oldest open dialog (yes, no) or message (ok).
        /// </summary>
        private static bool Answer(string answer)
        {
            if (answer == "ok" && AndroidMessage.Open.Count > 0)
            {
                AndroidMessage.Open[0].Answer(AndroidDialogResult.YES);
                return true;
            }
            if ((answer == "yes" || answer == "no") && AndroidDialog.Open.Count > 0)
            {
                AndroidDialog.Open[0].Answer(answer == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
                return true;
            }
            return false;
        }
    }
}
