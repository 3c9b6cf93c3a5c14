/*
 * Keeps the client's supply box count and countdown. A server message sets them, and each read of
 * SupplyBox advances the countdown locally. When the countdown runs out, the count refills to
 * BoxesInRow and NextSupplyBoxIn becomes -1, which means no countdown is running.
 */
using System;
using PlayerIOClient;

namespace Caves.SupplyBox
{
    public class SupplyBoxSystem
    {
        /// <summary>
        /// Until the first server response, the player has one box and no countdown.
        /// </summary>
        private SupplyBoxData _data = new SupplyBoxData
        {
            SupplyBoxes = 1,
            NextSupplyBoxIn = -1
        };

        private DateTime _lastRequest = DateTime.UtcNow;

        public SupplyBoxData SupplyBox
        {
            get
            {
                // The countdown only runs while no boxes are left. Each read subtracts the seconds
                // since the last read or response. For example, with 10 s remaining, a read 4 s
                // later leaves 6 s.
                if (_data.SupplyBoxes == 0)
                {
                    var now = DateTime.UtcNow;
                    var dif = (float) (now - _lastRequest).TotalSeconds;
                    _lastRequest = now;

                    _data.NextSupplyBoxIn -= dif;
                    if (_data.NextSupplyBoxIn <= 0)
                    {
                        _data.SupplyBoxes = ApplicationManager.AM.I.GameSettings.SupplyBoxSettings.BoxesInRow;
                        _data.NextSupplyBoxIn = -1;
                    }
                }

                // SupplyBoxData is a struct, so callers get a copy and cannot change _data through
                // it.
                return _data;
            }
        }

        public void ResponseSupplyBoxSystem(Message m)
        {
            // In the message, index 0 is the box count and index 1 is the seconds until the next
            // box. Resetting _lastRequest makes the next read measure from this response.
            _data.SupplyBoxes = m.GetInt(0);
            _data.NextSupplyBoxIn = m.GetFloat(1);
            _lastRequest = DateTime.UtcNow;
        }

        public struct SupplyBoxData
        {
            public int SupplyBoxes;

            public float NextSupplyBoxIn;
        }
    }
}
