/*
 * Returns the status's boards, or null while AppManager.Status is unset.
 */
using Loader.Model;

namespace Loader
{
	public class BoardManager
	{
		public static Board[] Boards
		{
			get
			{
				return AppManager.Status != null ? AppManager.Status.boards : null;
			}
		}
	}
}
