/*
 * Callback contract with one method that takes a queued UserInputData item.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using System.Security.Cryptography;

namespace ScenarioBuilder.Utils
{
	public interface IActivityRecordCallback
	{
		
		void ProcessQueuedActivity(UserInputData inputData);
	}
}
