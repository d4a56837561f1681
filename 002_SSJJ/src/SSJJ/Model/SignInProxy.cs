using System.Collections;
using SSJJ.Manager;

namespace SSJJ.Model
{
    /// <summary>
    /// The player's monthly sign-in state as the lobby server last sent it (onGetClientSignInBean),
    /// with the days of this month before today that were neither signed nor made up.
    /// </summary>
    public class SignInProxy
    {
        public ClientSignInBean signinInfo;

        /// <summary>Days of this month before today that were missed (candidates for a make-up sign-in).</summary>
        public ArrayList missedDays = new ArrayList();

        /// <summary>Recomputes the missed days from signinInfo; called after every change to it.</summary>
        public void reFreshData()
        {
            missedDays.Clear();
            if (signinInfo == null)
                return;
            int today = LobbyTimeManager.Instance.getServerTime().Day;
            for (int day = 1; day < today; day++)
            {
                if (!ContainsDay(signinInfo.signInList, day) && !ContainsDay(signinInfo.reSignInList, day))
                    missedDays.Add(day);
            }
        }

        /// <summary>0: no sign-in data yet; 1: nothing to make up; 2: a missed day can be made up.</summary>
        public int CheckCouldReSignin()
        {
            if (signinInfo == null)
                return 0;
            return missedDays.Count > 0 ? 2 : 1;
        }

        private static bool ContainsDay(ArrayList days, int day)
        {
            if (days == null)
                return false;
            foreach (var d in days)
                if (d != null && System.Convert.ToInt32(d) == day)
                    return true;
            return false;
        }
    }
}
