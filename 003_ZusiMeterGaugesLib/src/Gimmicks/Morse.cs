/*
 * Keys text as Morse code on a DispatcherTimer. AppendText collects the text, and Send turns all
 * of it into a queue of on/off units and starts the timer. Each tick then moves one unit into
 * Edge. Edge raises PropertyChanged only when its value flips. Once the queue is empty the timer
 * stops and Edge ends false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Threading;

namespace ZusiMeterGaugesLib.Gimmicks
{
    public class Morse : INotifyPropertyChanged
    {
        private static readonly string[] _letters =
        {
            ".-", "-...", "-.-.", "-..", ".", "..-.", "--.", "....", "..", ".---", "-.-", ".-..", "--",
            "-.", "---", ".--.", "--.-", ".-.", "...", "-", "..-", "...-", ".--", "-..-", "-.--", "--.."
        };
        private static readonly string[] _digits =
        {
            "-----", ".----", "..---", "...--", "....-", ".....", "-....", "--...", "---..", "----."
        };

        private readonly StringBuilder _text = new StringBuilder();
        /// <summary>
        /// One entry per dot length: true means the signal is on, false means it is off.
        /// </summary>
        private readonly Queue<bool> _units = new Queue<bool>();
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private bool _edge;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Letters per minute; a letter counts ten dot lengths.
        /// </summary>
        public int BpM { get; set; }

        public bool Edge
        {
            get => _edge;
            private set
            {
                // Consecutive on units raise no extra events, so a dash raises one change on and
                // one change off.
                if (_edge != value)
                {
                    _edge = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Edge)));
                }
            }
        }

        public Morse()
        {
            _timer.Tick += Timer_Tick;
        }

        public void AppendText(string text) => _text.Append(text);

        /// <summary>
        /// Starts keying the whole text anew: a dot is one unit on, a dash three, with one unit
        /// off between signs, three between letters and seven between words.
        /// </summary>
        public void Send()
        {
            // Clearing drops any units not yet sent. The text itself is kept, so calling Send
            // again keys the same text from the start, plus anything appended since.
            _units.Clear();
            foreach (var ch in _text.ToString().ToLowerInvariant())
            {
                // Letters index _letters from 'a' and digits index _digits from '0'. Any other
                // character, such as a space, punctuation or an umlaut, gets no code.
                string code = ch >= 'a' && ch <= 'z' ? _letters[ch - 'a'] : ch >= '0' && ch <= '9' ? _digits[ch - '0'] : null;
                if (code == null)
                {
                    // A previous letter already ended with three off units, so these four make the
                    // seven-unit gap between words.
                    Enqueue(false, 4);
                    continue;
                }
                foreach (var sign in code)
                {
                    Enqueue(true, sign == '.' ? 1 : 3);
                    Enqueue(false, 1);
                }
                // Together with the off unit after the last sign, this makes the three-unit gap
                // between letters.
                Enqueue(false, 2);
            }
            // A letter counts ten units, so one unit lasts 60000 / (BpM * 10) ms; at BpM 60 that
            // is 100 ms. BpM must be above zero here.
            _timer.Interval = TimeSpan.FromMilliseconds(6000.0 / BpM);
            _timer.Start();
        }

        private void Enqueue(bool on, int units)
        {
            for (int i = 0; i < units; i++)
            {
                _units.Enqueue(on);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_units.Count == 0)
            {
                _timer.Stop();
                Edge = false;
            }
            else
            {
                Edge = _units.Dequeue();
            }
        }
    }
}
