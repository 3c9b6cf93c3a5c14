/*
 * Supply box configuration: each box carries a weight and named prize amounts, a box index is
 * drawn with probability proportional to its weight, and a box can draw one of its prize names
 * uniformly, leaving out the boost prize when that boost is already active or free.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.SupplyBox
{
    public class Prize
    {
        public const string Gems = "Gems";
        public const string Coins1 = "Coins1";
        public const string Coins2 = "Coins2";
        public const string Coins3 = "Coins3";
        public const string Boost = "Boost";
    }

    public class Box
    {
        private Dictionary<string, int> _prizes;

        public Box(DatabaseObject obj)
        {
            Weight = obj.GetFloat("Weight");

            _prizes = new Dictionary<string, int>();
            // "Prizes" reads like "Gems:5,Coins1:100"; a repeated name keeps its last amount, and
            // a field without a colon makes prize[1] throw.
            var fields = obj.GetString("Prizes").Split(',');
            for (var i = 0; i < fields.Length; ++i)
            {
                var prize = fields[i].Split(':');
                _prizes[prize[0]] = int.Parse(prize[1]);
            }
        }

        public float Weight { get; private set; }

        public int GetPrize(string prize)
        {
            int amount;
            // -1 marks a prize the box does not contain.
            return _prizes.TryGetValue(prize, out amount) ? amount : -1;
        }

        public string GetRandomPrize(Boosts.BoostState[] boostState, System.Random random)
        {
            List<string> prizes = _prizes.Keys.ToList();
            
            // The Boost prize's stored amount doubles as the index into boostState.
            int index = GetPrize(Prize.Boost);
            if (index != -1 && (boostState[index].Activated || boostState[index].FreeAvailable)) // if boost activated remove prize Boost
	        {
		        prizes.Remove(Prize.Boost);
            }
                
            // If no prizes remain, random.Next(0) returns 0 and the list access throws.
            return prizes[random.Next(prizes.Count)];
        }
    }

    public class SupplyBoxSettings
    {
        private float _commonWeight;

        public SupplyBoxSettings(DatabaseObject obj)
        {
            UserLevel = obj.GetInt("UserLevel");
            BoxesInRow = obj.GetInt("BoxesInRow");
            RestoreTime = obj.GetInt("RestoreTime");
            _commonWeight = 0f;

            DatabaseArray dbolist = obj.GetArray("Boxes");
            Boxes = new Box[dbolist.Count];
            for (var i = 0; i < dbolist.Count; ++i)
            {
                Boxes[i] = new Box(dbolist.GetObject(i));
                _commonWeight += Boxes[i].Weight;
            }
        }

        public int UserLevel { get; private set; }
        public int BoxesInRow { get; private set; }
        public int RestoreTime { get; private set; }
        public Box[] Boxes { get; private set; }

        public int GetRandomBoxIndex(System.Random random)
        {
            // Weights 1 and 3 give a total of 4; a draw of 0.5 gives 2.0, the first cumulative
            // weight 1 is below it and the second, 4, reaches it, so index 1 is returned.
            var weight = (float) random.NextDouble()*_commonWeight;
            var cumulativeWeight = 0f;
            for (var i = 0; i < Boxes.Length; ++i)
            {
                cumulativeWeight += Boxes[i].Weight;
                if (cumulativeWeight >= weight)
                {
                    return i;
                }
            }
            // Reached only when no cumulative weight reaches the draw, such as when there are no
            // boxes.
            return -1;
        }
    } 
}
