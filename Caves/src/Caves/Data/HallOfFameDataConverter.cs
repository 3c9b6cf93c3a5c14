/*
 * Maps a user record to HallOfFameData, copying the cup counts and computing a score that weights
 * gold 9, silver 3 and bronze 1; level defaults to 1.
 */
using PlayerIOClient;

namespace Caves.Data
{
    public class HallOfFameDataConverter : DataConverterBase<HallOfFameData>
    {
        public override HallOfFameData ConvertOneObject(DatabaseObject dobject)
        {
			// For 2 gold, 1 silver and 4 bronze the score is 18 + 3 + 4 = 25.
			int score = ( dobject.GetInt("UserCupsGold2") ) * 9 + ( dobject.GetInt("UserCupsSilver2") ) * 3 + dobject.GetInt("UserCupsBronze2")
            * 1;

            return new HallOfFameData
            {
                name = dobject.GetString("UserName"),
                level = dobject.GetInt("UserLevel", 1),
                league = dobject.GetInt("CaveCurrent"),
                skin = dobject.GetInt("UserSkin"),
				gold = dobject.GetInt("UserCupsGold2"),
				silver = dobject.GetInt("UserCupsSilver2"),
				bronze = dobject.GetInt("UserCupsBronze2"),
                score = score
			};
        }
    }
}
