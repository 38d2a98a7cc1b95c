// AR activities through LRDApplication: the camera stream and calibration (RACastle), the knights and the photo
// mailed through the loopback photo-mail service (RAGate), and a mail that fails shown as an error and waiting while
// the service is down.
using System;
using System.Threading;
using I2.Loc;
using Telletia.Unity.Common;
using Telletia.Unity.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes one instance for each test and calls Dispose after it, so the cleanup below runs
/// after every test in this class.
/// </summary>
public class ARTests : IDisposable
{
    // Leaving the activity ends its run, which lets go of Capture and Save's static events.
    public void Dispose()
    {
        // Started before anything else, since the mail test stops the service and would leave it
        // down for the next test if it failed before starting it again.
        MailService.Start();
        if (Play.Current is RAGateActivity)
        {
            Game.Click("buttonBack");
            // Waits until some other activity is current, so the next test does not begin inside
            // the gate activity.
            Play.Until(() => !(Play.Current is RAGateActivity));
        }
    }

    // The photo-mail service answers in real time, not in frames.
    static void Wait(Func<bool> condition) => Play.Until(() => { Thread.Sleep(2); return condition(); }, 3000);

    /// <summary>
    /// Reads the localization term of the instruction text rather than its shown words, so the
    /// checks below hold whatever the language.
    /// </summary>
    static string InstructionsTerm => Stage.Get<Localize>(Play.Ui<UIInstructions>(), "textInstruction").Term;

    /// <summary>
    /// True when the Animator on the target is in the named state on the given layer; the
    /// screenshot flow is followed on layer 2.
    /// </summary>
    static bool IsState(Component target, int layer, string state) => target.GetComponent<Animator>().GetCurrentAnimatorStateInfo(layer).IsName(state);

    // Screenshot, preview, save, mail form filled and sent; runs until the form has closed, or shows the error.
    static UIRAGateScreenshot SendPhoto(string name, string mail)
    {
        var screenshot = Play.Ui<UIRAGateScreenshot>();
        Game.Click("buttonScreenshot");
        Play.Until(() => IsState(screenshot, 2, "statePreview"));
        Assert.True(screenshot.IsOn());
        Game.Click("buttonSave");
        Play.Until(() => IsState(screenshot, 2, "stateMail"));
        Game.Type("nameField", name);
        Game.Type("mailField", mail);
        Game.Frames(1);
        Game.Click("sendButton");
        // Real-time polling ends on either outcome, the panel turning off after a sent mail or the
        // error state on layer 2, and leaves the caller to tell them apart.
        Wait(() => screenshot.IsOff() || IsState(screenshot, 2, "stateError"));
        return screenshot;
    }

    [Fact]
    public void RACastle_ShowsTheCameraAndTogglesCalibration()
    {
        Play.Start();
        Play.OpenSpot<RACastleActivity>();
        Game.Frames(2);

        // The camera stream is a WebCamTexture on the webCamTextureContainer image, and the
        // activity opens in calibration, with its panel on and the calibration tutorial term
        // shown.
        var video = Game.Find("webCamTextureContainer").GetComponent<RawImage>();
        Assert.True(video.enabled);
        Assert.IsType<WebCamTexture>(video.texture);
        Assert.Equal("ra_calibration_tutorial", InstructionsTerm);
        Assert.True(Game.Find("calibrationPanel").GetComponent<StandardToggleObject>().IsOn());

        var slider = Game.Find("slider").transform.position;
        // The drag goes from the slider 50 units to the right along x, and the test expects this
        // to turn the referentiel to a yaw of 90 degrees.
        Game.Command("drag slider " + (slider.x + 50) + " " + slider.y);
        var referentiel = Game.Find("referentiel").transform;
        // xUnit's precision argument rounds both values to one decimal place, so 89.96 passes but
        // 89.9 does not.
        Assert.Equal(90f, referentiel.rotation.eulerAngles.y, 1);
        Game.Command("turn 90");
        Game.Frames(10);
        // After the turn 90 command and ten frames, the AR camera must face within 1 degree of the
        // referentiel rotated a further 90 degrees about y.
        Assert.True(Quaternion.Angle(referentiel.rotation * Quaternion.Euler(0, 90, 0), Game.Find("ARCamera").transform.rotation) < 1f);

        // Ending calibration swaps the instruction term to the castle tutorial and the calibration
        // panel for the AR panel.
        Game.Click("buttonCalibration");
        Game.Frames(1);
        Assert.Equal("raCastle_tutorial", InstructionsTerm);
        Assert.True(Game.Find("calibrationPanel").GetComponent<StandardToggleObject>().IsOff());
        Assert.True(Game.Find("arPanel").GetComponent<StandardToggleObject>().IsOn());

        Game.Click("buttonCalibration");
        // Checked right after the second click with no frame stepped here, the term is back to the
        // calibration tutorial.
        Assert.Equal("ra_calibration_tutorial", InstructionsTerm);
    }

    [Fact]
    public void RAGate_KnightsFightAndThePhotoIsMailed()
    {
        Play.Start();
        // The device location is set to the spot at index 7 of MapAssets.SpotLocations, x as
        // longitude and y as latitude, before the activity opens.
        var gate = MapAssets.SpotLocations[7];
        Input.location.lastData = new LocationInfo { longitude = gate.x, latitude = gate.y };
        Play.OpenSpot<RAGateActivity>();
        Game.Click("buttonCalibration");
        Play.Until(() => Game.Find("animationButton").GetComponent<ToggleButton>().IsOn());

        // One click sets every knight under the controller fighting on Animator layer 1, hides the
        // gate, moves the instructions to the photo tutorial and leaves the referentiel within one
        // unit of the AR camera.
        Game.Click("animationButton");
        Game.Frames(1);
        foreach (var knight in Play.Ui<RAGateKnightController>().GetComponentsInChildren<RAGateKnight>())
        {
            Assert.True(knight.IsCurrentState("Fight", layer: 1));
        }
        Assert.True(Game.Find("gate").GetComponent<StandardToggleObject>().IsOff());
        Assert.Equal("raGate_photo_tutorial", InstructionsTerm);
        Assert.True(Vector3.Distance(Game.Find("referentiel").transform.position, Game.Find("ARCamera").transform.position) < 1f);

        // The count is taken first so the new mail is read at this index even when earlier tests
        // left mails in the service's list.
        var received = MailService.Received.Count;
        // A panel that is off after SendPhoto means the send did not end in the error state.
        Assert.True(SendPhoto("Alice", "alice@example.org").IsOff());
        var mail = MailService.Received[received];
        Assert.Equal("alice@example.org", mail.Mail);
        // The first four bytes must be the start of the PNG signature, 0x89 followed by the
        // letters P, N and G.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, mail.Png[..4]);
        // A mail that went through leaves nothing waiting in the local mail stack.
        Assert.Equal(0, MailsStackUtils.GetMailsCount());

        // The animation can be replayed: the button comes back on, and one click sets the first
        // knight fighting again.
        Play.Until(() => Game.Find("animationButton").GetComponent<ToggleButton>().IsOn(), 300);
        Game.Click("animationButton");
        Game.Frames(1);
        Assert.True(Play.Ui<RAGateKnightController>().GetComponentInChildren<RAGateKnight>().IsCurrentState("Fight", layer: 1));
    }

    [Fact]
    public void MailWaitsWhileTheServiceIsDown_AndTheMenuSendsIt()
    {
        Play.Start();
        Play.OpenSpot<RAGateActivity>();
        // The service is stopped only after the activity has opened, so the failure falls on the
        // mail send.
        MailService.Stop();
        var screenshot = SendPhoto("Bob", "bob@example.org");
        // With the service down SendPhoto ends in the error state, so the panel stays on and the
        // mail is kept in the stack, counted once.
        Assert.True(screenshot.IsOn());
        Assert.Equal(1, MailsStackUtils.GetMailsCount());
        // Retry brings the screenshot panel back to the mail form state on layer 2.
        Game.Click("buttonRetry");
        Game.Frames(1);
        Assert.True(IsState(screenshot, 2, "stateMail"));
        Game.Click("buttonClose");
        Play.Until(() => screenshot.IsOff());

        // The menu shows how many mails are kept, as text.
        Game.Click("buttonMenu");
        Assert.Equal("1", Stage.Get<TextMeshProUGUI>(Play.Ui<UIMenu>(), "textMailCount").text);

        MailService.Start();
        var received = MailService.Received.Count;
        // With the service back, the menu's sending button sends the kept mail; the wait ends
        // first on the service's received count, then on the button being gone, after which the
        // stack is empty.
        Game.Click("btSendingMail");
        Wait(() => MailService.Received.Count > received);
        Assert.Equal("bob@example.org", MailService.Received[received].Mail);
        Wait(() => Game.Find("btSendingMail") == null);
        Assert.Equal(0, MailsStackUtils.GetMailsCount());
    }
}
