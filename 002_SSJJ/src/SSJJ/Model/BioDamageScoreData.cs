/*
 * Holds the hero and human damage scores, with change flags, and updates them from a single
 * incoming value through damageScoreChanged.
 */
namespace SSJJ.Model
{
	public class BioDamageScoreData
	{
		private bool _heroDamageChanged = false;

		private int _heroDamageScore = 0;

		private bool _humanityDamageChanged = false;

		private int _humanityDamageScore = 0;

		public int _lastHumanityDamageScore = 0;

		public bool humanityDamageChanged
		{
			get
			{
				return this._humanityDamageChanged;
			}
			set
			{
				this._humanityDamageChanged = value;
			}
		}

		public bool heroDamageChanged
		{
			get
			{
				return this._heroDamageChanged;
			}
			set
			{
				this._heroDamageChanged = value;
			}
		}

		public int humanityDamageScore
		{
			get
			{
				return this._humanityDamageScore;
			}
			set
			{
				this._humanityDamageScore = value;
			}
		}

		public int heroDamageScore
		{
			get
			{
				return this._heroDamageScore;
			}
			set
			{
				this._heroDamageScore = value;
			}
		}

		/// <summary>
		/// Zero is ignored. Values above 100 replace the hero score. Other values add the gain
		/// since the last stored base, then store a new base 10 below the input. Example: base 0
		/// and input 25 add 25 and store 15; a next input of 30 adds 15 and stores 20.
		/// </summary>
		public void damageScoreChanged(int damageScore)
		{
			int num = 0;
			if (damageScore == 0)
			{
				return;
			}
			if (damageScore > 100)
			{
				this._heroDamageChanged = true;
				this._heroDamageScore = damageScore;
			}
			else
			{
				this._humanityDamageChanged = true;
				num = damageScore - this._lastHumanityDamageScore;
				if (damageScore >= 10)
				{
					this._lastHumanityDamageScore = damageScore - 10;
				}
				else
				{
					this._lastHumanityDamageScore = damageScore;
				}
				this._humanityDamageScore += num;
			}
		}
	}
}
