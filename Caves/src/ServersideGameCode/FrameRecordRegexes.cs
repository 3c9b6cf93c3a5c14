/*
 * Parses one compact text frame record into a MiniFrameRecord, which ScoreChecker consumes. The
 * leading number is the frame index. Every other field is optional and introduced by a letter tag
 * (k, x, y, d, p, t, c, h, j) followed by a run of digits, non-word characters or the letter e, so
 * signs, decimal points and exponents stay in the capture. Absent fields keep defaults: zero, an
 * empty key string, an empty coin array, or -1 for powerup type.
 */
using System.Text.RegularExpressions;
using System.Linq;

namespace ServersideGameCode
{
    public class FrameRecordRegexes
    {
        /// <summary>
        /// Each pattern matches at the first tag letter that is followed by at least one capturable
        /// character; the trailing [a-z]? does not change group 1.
        /// </summary>
        private Regex frameRegex, keysRegex, xRegex, yRegex, deathFlagRegex, powerupTypeRegex,
            powerupDurationRegex, coinFlagRegex, speedhackRegex, doublejumpRegex;

        public FrameRecordRegexes()
        {
            // Anchored at the start, so the frame number is the record's leading run.
            frameRegex          = new Regex(@"^([\W\de]+)[a-z]?");
            keysRegex           = new Regex(@"k([\W\de]+)[a-z]?");
            xRegex              = new Regex(@"x([\W\de]+)[a-z]?");
            yRegex              = new Regex(@"y([\W\de]+)[a-z]?");
            deathFlagRegex      = new Regex(@"d([\W\de]+)[a-z]?");
            powerupTypeRegex    = new Regex(@"p([\W\de]+)[a-z]?");
            powerupDurationRegex= new Regex(@"t([\W\de]+)[a-z]?");
            coinFlagRegex       = new Regex(@"c([\W\de]+)[a-z]?");
            speedhackRegex      = new Regex(@"h([\W\de]+)[a-z]?");
            doublejumpRegex     = new Regex(@"j([\W\de]+)[a-z]?");
        }

        public struct MiniFrameRecord
        {
            public int frame, x, y, deathFlag, powerupType, speedhack, doublejump;
            public double powerupDuration;
            public string keyData;
            public int[] coinFlag;
            public bool timestamp;
        }

        /// <summary>
        /// Example: "120k-3x45y-7c13s" gives frame 120, keys "-3", x 45, y -7, coin flags [1, 3],
        /// powerup type -1 and timestamp true.
        /// </summary>
        public MiniFrameRecord ExtractData(string data)
        {
            MiniFrameRecord mfr = new MiniFrameRecord();
            // The record must begin with the frame number; otherwise the empty capture makes
            // int.Parse throw.
            mfr.frame = int.Parse(frameRegex.Match(data).Groups[1].Value);
            mfr.keyData = string.Empty;

            var keyMatch = keysRegex.Match(data);
            if (keyMatch.Success) mfr.keyData = keyMatch.Groups[1].Value;

            var xMatch = xRegex.Match(data);
            if (xMatch.Success) mfr.x = int.Parse(xMatch.Groups[1].Value);

            var yMatch = yRegex.Match(data);
            if (yMatch.Success) mfr.y = int.Parse(yMatch.Groups[1].Value);

            var deathFlagMatch = deathFlagRegex.Match(data);
            if (deathFlagMatch.Success) mfr.deathFlag = int.Parse(deathFlagMatch.Groups[1].Value);

            var powerupTypeMatch = powerupTypeRegex.Match(data);
            // A missing powerup tag gives -1 rather than the default 0.
            if (powerupTypeMatch.Success) mfr.powerupType = int.Parse(powerupTypeMatch.Groups[1].Value);
            else mfr.powerupType = -1;

            var powerupDurationMatch = powerupDurationRegex.Match(data);
            if (powerupDurationMatch.Success) mfr.powerupDuration = double.Parse(powerupDurationMatch.Groups[1].Value);

            var coinFlagMatch = coinFlagRegex.Match(data);
            if (coinFlagMatch.Success)
            {
                string coinFlags = coinFlagMatch.Groups[1].Value;
                // Each character of the capture becomes one flag digit, so "c13" gives [1, 3].
                mfr.coinFlag = coinFlags.Select(s => int.Parse(s.ToString())).ToArray();
            }
            else mfr.coinFlag = new int[0];

            // Any lowercase s anywhere in the string sets the timestamp flag; the s carries no
            // value.
            if (data.Contains("s")) mfr.timestamp = true;

            var speedhackMatch = speedhackRegex.Match(data);
            if (speedhackMatch.Success) mfr.speedhack = int.Parse(speedhackMatch.Groups[1].Value);

            var doublejumpMatch = doublejumpRegex.Match(data);
            if (doublejumpMatch.Success) mfr.doublejump = int.Parse(doublejumpMatch.Groups[1].Value);

            return mfr;
        }
    }
}
