/*
 * Turns an item's expiry timestamp, in milliseconds since 1970-01-01, into remaining-time text or
 * a still-valid flag. Both methods take the current time from LobbyTimeManager's server UTC time.
 * Both count 1000 ms before the stored expiry as the end point, and both treat 0 as no expiry.
 */
using System;

namespace SSJJ.Model
{
    public static class StorageProxy
    {
        /// <summary>
        /// 获取道具剩余有效期
        /// </summary>
        /// <returns>The validity period.</returns>
        /// <param name="expiredTime">Expired time.</param>
        public static string getValidityPeriod(long expiredTime)
        {
            string str = null;
            if (expiredTime == 0)
            {
                // A zero expiry shows language string 453 instead of a time.
                str = Loader.LanguageManager.GetString(453);
            }
            else
            {
                DateTime d = DateTime.Parse("1970-1-1");
                TimeSpan t = SSJJ.Manager.LobbyTimeManager.Instance.getServerTimeUTC() - d;
                double dUTC = t.TotalMilliseconds;
                // Moving the end point one second earlier makes an item show as expired up to a
                // second before its stored time.
                expiredTime = expiredTime - 1000;
                // Remaining time in days; a negative value means the end point has passed.
                double day = (1.0 * expiredTime / 1000 - dUTC / 1000) / 3600 / 24;
                if (day <= 0)
                {
                    //过期
                    str = "已过期";
                }
                else if (day < 1)
                {
                    //时
                    if (Math.Ceiling(day * 24) == 24.0)
                    {
                        // Ceiling keeps partial hours, so 0.99 days is 23.76 hours, rounds up to
                        // 24, and shows "1" with string 437. By contrast, 0.5 days shows "12" with
                        // string 547.
                        str = "1" + Loader.LanguageManager.GetString(437);
                    }
                    else if (day > 0)
                    {
                        str = Math.Ceiling(day * 24) + Loader.LanguageManager.GetString(547);
                    }
                    else
                    {
                        str = Math.Ceiling((expiredTime / 1000 - dUTC / 1000) / 60) + "分钟";
                    }
                }
                else
                {
                    // Whole days round up, so 1.2 days shows 2.
                    str = Math.Ceiling(day) + Loader.LanguageManager.GetString(437);
                }
            }
            return str;
        }

        /// <summary>
        /// 判断道具的有效期到没到 
        /// </summary>
        /// <returns>The validity period.</returns>
        /// <param name="expiredTime">Expired time.</param>
        public static bool isExpired(long expiredTime)
        {
            string str = null;
            if (expiredTime == 0)
            {
                //如果是0 直接永久返回真
            }
            else
            {
                DateTime d = DateTime.Parse("1970-1-1");
                TimeSpan t = SSJJ.Manager.LobbyTimeManager.Instance.getServerTimeUTC() - d;
                double dUTC = t.TotalMilliseconds;
                expiredTime = expiredTime - 1000;
                double day = (1.0 * expiredTime / 1000 - dUTC / 1000) / 3600 / 24;
                if (day <= 0)
                {
                    //过期
                    return false;
                }
            }
            // Returns true while the item is still usable or has no expiry, and false once the end
            // point has passed.
            return true;
        }
    }
}
