// Stand-in for the game server's view of a player object: typed access to the keys of data/PlayerObject.json.
using System;
using Newtonsoft.Json.Linq;
using ServersideGameCode.Boosts;
using ServersideGameCode.Outfits;

namespace Backend
{
    /// <summary>
    /// The keys the game's loader reads (data/PlayerObject.json is the template), plus the energy
    /// and supply box counters only the server keeps (absent means full).
    /// </summary>
    internal static class PlayerKeys
    {
        public const string UserName = "UserName";
        public const string Coins = "UserCoins";
        public const string Diamonds = "UserDiamonds";
        public const string Level = "UserLevel";
        public const string Score = "UserScore";
        public const string Skin = "UserSkin";
        public const string Outfit = "UserOutfit";
        public const string CupsGold = "UserCupsGold2";
        public const string CupsSilver = "UserCupsSilver2";
        public const string CupsBronze = "UserCupsBronze2";
        public const string LatestWin = "LatestWin";
        public const string CaveCurrent = "CaveCurrent";
        public const string CavePrevious = "CavePrevious";
        public const string TableCurrent = "TableCurrent";
        public const string TablePrevious = "TablePrevious";
        public const string Pro = "Pro";
        public const string SkinState = "SkinState";
        public const string MissionState = "MissionState";
        public const string PowerupState = "PowerupState";
        public const string OutfitState = "OutfitState";
        public const string BoostState = "BoostState";
        public const string LoginDate = "LoginDate";
        public const string Energy = "Energy";
        public const string EnergyTime = "EnergyTime";
        public const string SupplyBoxes = "SupplyBoxes";
        public const string SupplyBoxTime = "SupplyBoxTime";
    }

    /// <summary>
    /// Reads and writes one player object in place; the hat, mission and power-up states are int
    /// arrays as bytes (ServersideGameCode.Util), outfits and boosts in their serializers' formats.
    /// </summary>
    internal sealed class PlayerObject
    {
        public readonly JObject Obj;

        public PlayerObject(JObject obj)
        {
            Obj = obj;
        }

        public int Int(string key)
        {
            return Obj.Value<int>(key);
        }

        public void Set(string key, JToken value)
        {
            Obj[key] = value;
        }

        public void Add(string key, int amount)
        {
            Obj[key] = Int(key) + amount;
        }

        public int[] Ints(string key)
        {
            return ServersideGameCode.Util.GetIntArrayFromByteArray(DbJson.GetBytes(Obj[key]));
        }

        public void SetInts(string key, int[] values)
        {
            Obj[key] = DbJson.Bytes(ServersideGameCode.Util.GetByteArrayFromIntArray(values));
        }

        public OutfitState[] Outfits
        {
            get { return OutfitStateSerializer.Deserialize(DbJson.GetBytes(Obj[PlayerKeys.OutfitState])); }
            set { Obj[PlayerKeys.OutfitState] = DbJson.Bytes(OutfitStateSerializer.Serialize(value)); }
        }

        public BoostState[] Boosts
        {
            get { return BoostStateSerializer.Deserialize(DbJson.GetBytes(Obj[PlayerKeys.BoostState])); }
            set { Obj[PlayerKeys.BoostState] = DbJson.Bytes(BoostStateSerializer.Serialize(value)); }
        }

        public DateTime Date(string key, DateTime absent)
        {
            return Obj[key] == null ? absent : DbJson.GetDate(Obj[key]);
        }

        public void SetDate(string key, DateTime date)
        {
            Obj[key] = DbJson.Date(date);
        }
    }
}
