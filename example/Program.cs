// The start: does Unity's part for the game's scripts. It lays out the scenes, plays frames, and
// reads lines: a number plays that many seconds; "Script.Method args" presses that button.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// LoadScene here only records the name, so Status reports scene=Menu while all objects from both
// scenes are built just below.
SceneManager.LoadScene("Menu");
// Building the scene runs each script's Awake as its component is added; the Frame call below then
// runs Start and one Update on every active object.
var scene = new Scene();
// The lambda only prints the two numbers that InitTimer reports for the key "CountdownFinished"
// with the value 60.
scene.countdown.InitTimer((periods, seconds) =>
    Console.WriteLine($"Countdown reports {periods} periods, {seconds:0.0} s into the current one"), "CountdownFinished", 60);
Engine.Frame(1 / 60f);
Status();

string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so a blank or all-space line gives no words and is skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    try
    {
        // The invariant culture makes "1.5" parse the same on any machine; Engine.Play then runs
        // Round(seconds × 60) frames, so 0.5 gives 30 frames.
        if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            Engine.Play(seconds);
        else
        {
            var name = words[0].Split('.');
            // "GUI_SpinWheel.Btn_Spin" splits into the type name and the method name; a word with
            // no dot uses itself for both, and First throws when no component has that type name,
            // which the catch below reports.
            var script = Engine.objects.SelectMany(o => o.components).First(c => c.GetType().Name == name[0]);
            var method = script.GetType().GetMethod(name[^1]);
            // Parameter i takes word i + 1, so "X.M 5" passes "5" converted to M's first parameter
            // type; too few words throw when ToArray enumerates.
            var arguments = method.GetParameters()
                .Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture));
            method.Invoke(script, arguments.ToArray());
        }
    }
    catch (Exception e)
    {
        // GetBaseException unwraps the TargetInvocationException from Invoke, so the script's own
        // error message is printed.
        Console.WriteLine($"Cannot do \"{line}\": {e.GetBaseException().Message}");
    }
    Status();
}

string Shown(GameObject o) => o.activeSelf ? "shown" : "hidden";

void Status()
{
    var wheel = scene.wheel;
    var loading = scene.loading;
    // Skip(1) leaves out the first BOOSTER_TYPE value, and each remaining type is read from its
    // own PlayerPrefs key.
    var boosters = Enum.GetValues<BOOSTER_TYPE>().Skip(1).Select(b => $"{b}={PlayerPrefs.GetInt(b.ToString(), 0)}");
    var reward = wheel.pnlReward.activeSelf ? $"{wheel.txt_Value.text} {wheel.img_Icon.sprite.name}" : "none";
    // chapter is the index of the first active map plus one, so it prints 0 when no map is active.
    Console.WriteLine($"scene={SceneManager.loadedScene} coins={scene.coreData.playerCoin} {string.Join(" ", boosters)}"
        + $" facebook={Shown(scene.menu.facebookButton)} wheel={Shown(wheel.gameObject)} angle={wheel.wheel.localEulerAngles.z:0}"
        + $" reward=\"{reward}\" shop={Shown(scene.shop.gameObject)} countdown=\"{scene.countdown.txt_Timer.text}\""
        + $" loading={Shown(loading.gameObject)} \"{loading.txt_Chapter.text}\" alpha={loading.canvas.alpha:0.00}"
        + $" fill={loading.img.fillAmount:0.00} chapter={Array.FindIndex(scene.mapMaker.maps, m => m.activeSelf) + 1}");
}
