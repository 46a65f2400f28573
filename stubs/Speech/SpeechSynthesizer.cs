// Stand-in for System.Speech (Mono has none): speaks through espeak-ng. Without espeak-ng there are no voices
// and Speak does nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        internal VoiceInfo(string name, CultureInfo culture, string language)
        {
            Name = name;
            Culture = culture;
            Language = language;
        }

        public string Name { get; }
        public CultureInfo Culture { get; }
        /// <summary>
        /// espeak-ng 的语言代码 (its -v argument).
        /// </summary>
        internal string Language { get; }
    }

    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo voiceInfo)
        {
            VoiceInfo = voiceInfo;
        }

        public VoiceInfo VoiceInfo { get; }
    }

    public class SpeechSynthesizer : IDisposable
    {
        private string _Language;

        /// <summary>
        /// 音量 0~100, espeak-ng's amplitude (100 is its default).
        /// </summary>
        public int Volume { get; set; } = 100;
        /// <summary>
        /// 语速 -10~10, from 85 to 445 words per minute (0 is espeak-ng's 175).
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// The voices of `espeak-ng --voices` whose language code is a culture (others are skipped); a neutral one is given its specific
        /// culture (af -> af-ZA), as the voices of System.Speech have.
        /// </summary>
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            List<InstalledVoice> voices = new List<InstalledVoice>();
            string output = Run("--voices", null, true);
            foreach (string line in (output ?? string.Empty).Split('\n'))
            {
                string[] columns = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length < 4)
                {
                    continue;
                }
                try
                {
                    CultureInfo culture = new CultureInfo(columns[1]);
                    voices.Add(new InstalledVoice(new VoiceInfo(columns[3], culture.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(culture.Name) : culture, columns[1])));
                }
                catch (Exception)
                {
                }
            }
            return voices.AsReadOnly();
        }

        public void SelectVoice(string name)
        {
            foreach (InstalledVoice voice in GetInstalledVoices())
            {
                if (voice.VoiceInfo.Name == name)
                {
                    _Language = voice.VoiceInfo.Language;
                    return;
                }
            }
            throw new ArgumentException("Cannot set voice. No matching voice is installed or the voice was disabled.", nameof(name));
        }

        /// <summary>
        /// 朗读, returning when done.
        /// </summary>
        public void Speak(string text)
        {
            Run((_Language == null ? "" : "-v " + _Language + " ") + "-a " + Volume + " -s " + (175 + Rate * (Rate < 0 ? 9 : 27)) + " -b 1 --stdin", text, false);
        }

        public void SpeakAsync(string text)
        {
            Task.Run(() => Speak(text));
        }

        public void Dispose() { }

        /// <summary>
        /// Runs espeak-ng with the text on its input; the output when asked for. Null when espeak-ng cannot run.
        /// </summary>
        private static string Run(string arguments, string input, bool readOutput)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("espeak-ng", arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = readOutput };
                if (readOutput)
                {
                    info.StandardOutputEncoding = Encoding.UTF8;
                }
                using (Process process = Process.Start(info))
                {
                    if (input != null)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(input);
                        process.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                    }
                    process.StandardInput.Close();
                    string output = readOutput ? process.StandardOutput.ReadToEnd() : null;
                    process.WaitForExit();
                    return output;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
