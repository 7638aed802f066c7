using System;
using System.IO;
using IxnoTro.WindowsPhone;
var path = Path.Combine(AppContext.BaseDirectory, "beep.wav");
using (var w = new BinaryWriter(File.Create(path)))
{
    int n = 8000;
    w.Write("RIFF".ToCharArray()); w.Write(36 + n * 2); w.Write("WAVEfmt ".ToCharArray());
    w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
    w.Write("data".ToCharArray()); w.Write(n * 2);
    for (int i = 0; i < n; i++) w.Write((short)(Math.Sin(i * 0.3) * 8000));
}
var inst = Sound.LoadInstance("beep.wav");
inst.Play();
Console.WriteLine(inst.State);
Sound.PlayAudioFile("beep.wav");
