using PlayerIOClient;

namespace Caves.Logic {
	public class HealthSettings {
		public static HealthSettings I { get; set; }
		
		private float _startDamage;
		private float _startDamageMax;
		private float _startDamageIncreasePerCup;
		private float _damageIncreasePerMap;
		
		/// <summary>
		/// Each value is copied here once, so later changes to the database object are not seen.
		/// </summary>
		public HealthSettings(DatabaseObject obj) {
			_startDamage = obj.GetFloat("StartDamage");
			_startDamageMax = obj.GetFloat("StartDamageMax");
			_startDamageIncreasePerCup = obj.GetFloat("StartDamageIncreasePerCup");
			_damageIncreasePerMap = obj.GetFloat("DamageIncreasePerMap");
		}
		
		public float StartDamage { get { return _startDamage; } }
		public float StartDamageIncreasePerCup { get { return _startDamageIncreasePerCup; } }
		public float StartDamageMax { get { return _startDamageMax; } }
		public float DamageIncreasePerMap { get { return _damageIncreasePerMap; } }
	}
}
