/*
 * Rotates the pages of the open document in the current frame. The left and right actors run the
 * rotate action and record the direction in a shared static flag. RotateActor reads that flag and
 * reruns whichever direction was used last, starting with right.
 */
namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
	using Talretec.Office.Dlg;

	class RotateActor : HpdfFrameActor
	{
		/// <summary>
		/// Shared by all three actors and never reset, so the last successful rotation decides what
		/// RotateActor repeats.
		/// </summary>
		public static bool IsRotateRight = true;
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}

			if (IsRotateRight)
				HpdfApp.ActorManager.Run("RotateRight", null);
			else
				HpdfApp.ActorManager.Run("RotateLeft", null);
			return true;
		}		    
	}

	class RotateLeftActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}
			// The frame and left view get one update value before the action and -1 after it, in
			// that order around the rotation.
			frame.Update(16);
			frame.UpdateLeftView(16);
			frame.ExecuteAction(HpdfApp.HpdfActionId.AID_ROTATE_LEFT);
			RotateActor.IsRotateRight = false;
			frame.Update(-1);
			frame.UpdateLeftView(-1);
			return true;
		}		    
	}

	class RotateRightActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}
            frame.Update(16);
            frame.UpdateLeftView(16);
			frame.ExecuteAction(HpdfApp.HpdfActionId.AID_ROTATE_RIGHT);
			RotateActor.IsRotateRight = true;
            frame.Update(-1);
            frame.UpdateLeftView(-1);
			return true;
		}		    
	}

}
