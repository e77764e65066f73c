/*
 * Contract for a form that exposes its Form and takes stop, pause, record, capture, play-all and
 * named standard commands, plus hook start, hook stop and recording state.
 */
using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
	public interface IActivityManagerForm
	{
		
		void LoseFocus();

		
		Form Form
		{
			get;
		}

		
		void FireStop();

		
		void FirePause();

		
		void FireRecord();

		
		void FireCapture();

		
		void FirePlayAll();

		
		void FireStandardCommand(string commandText);

		
		void HookStop(bool dontResetAnchorImage);

		
		void HookStart();

		
		void SetRecording(bool isRecording);
	}
}
