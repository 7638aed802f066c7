// What an app does with the library, on the stand-in for the phone's runtime in stubs/.
// Run with ALSOFT_DRIVERS=null where the machine has no sound card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using IxnoTro.WindowsPhone;

new Application();

// A setting survives the app: the next run reads what this one saved.
Console.WriteLine("setting saved by the last run: " + (Data.GetSetting("lastRun") ?? "(none)"));
var thisRun = DateTime.Now.Ticks.ToString();
Data.SaveSetting("lastRun", thisRun);
Console.WriteLine("setting saved by this run: " + Data.GetSetting("lastRun"));

Data.SaveObject("greeting", "Hello from isolated storage");
Console.WriteLine("object read back: " + Data.GetSavedObject("greeting") + " (" + Data.FileSize + " bytes)");

var phoneNumber = new TextBox { Name = "phone", Text = "(555) 123-4567" };
Masking.MaskNumericInput(phoneNumber, false);
Console.WriteLine("masked number: " + phoneNumber.Text + ", caret at " + phoneNumber.SelectionStart);

var pageState = new Dictionary<string, object>();
State.PreserveState(pageState, phoneNumber);
var restored = new TextBox { Name = "phone" };
State.RestoreState(pageState, restored, string.Empty);
Console.WriteLine("restored text box: " + restored.Text);

Console.WriteLine("theme colours: background " + Themes.FetchBackgroundColor() + " font " + Themes.FetchFontColor());
Console.WriteLine("London to Paris: " + Mapping.CalculateMetricDistanceBetweenTwoPointsAsString(51.5074, -0.1278, 48.8566, 2.3522, false));

Tasks.SendFeedback("feedback@example.com");

// A one-second 440 Hz tone as 16-bit mono PCM WAV in the app's folder, where TitleContainer looks.
using (var wave = new BinaryWriter(File.Create(Path.Combine(AppContext.BaseDirectory, "tone.wav"))))
{
    const int rate = 8000;
    wave.Write("RIFF".ToCharArray());
    wave.Write(36 + rate * 2);
    wave.Write("WAVEfmt ".ToCharArray());
    wave.Write(16);
    wave.Write((short)1);
    wave.Write((short)1);
    wave.Write(rate);
    wave.Write(rate * 2);
    wave.Write((short)2);
    wave.Write((short)16);
    wave.Write("data".ToCharArray());
    wave.Write(rate * 2);
    for (int i = 0; i < rate; i++)
    {
        wave.Write((short)(Math.Sin(2 * Math.PI * 440 * i / rate) * 8000));
    }
}
Sound.PlayAudioFile("tone.wav");
Console.WriteLine("played tone.wav");
