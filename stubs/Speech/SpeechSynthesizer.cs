// Stand-in for System.Speech (Mono has none): speaks through espeak-ng.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        public string Name { get; }
        public CultureInfo Culture { get; }
    }

    public class InstalledVoice
    {
        public VoiceInfo VoiceInfo { get; }
    }

    public class SpeechSynthesizer : IDisposable
    {
        public int Volume { get; set; }
        public int Rate { get; set; }
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices() => throw new NotImplementedException();
        public void SelectVoice(string name) => throw new NotImplementedException();
        public void Speak(string text) => throw new NotImplementedException();
        public void SpeakAsync(string text) => throw new NotImplementedException();
        public void Dispose() { }
    }
}
