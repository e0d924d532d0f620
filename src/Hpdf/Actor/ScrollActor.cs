namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
	using Talretec.Office.Dlg;
	using Talretec.Controls.Widgets;
	using TalretecParameterSetModule;
	using Hpdf.Define;

	/// <summary>
	/// These types add nothing to HpdfActor; only their type tells them apart.
	/// </summary>
	class ScrollPrevActor : HpdfActor
	{
	}

	class ScrollNextActor : HpdfActor
	{
	}

	class ScrollDownActor : HpdfActor
	{
	}

	class ScrollUpActor : HpdfActor
	{
	}

	class ScrollRightActor : HpdfActor
	{
	}

	class ScrollLeftActor : HpdfActor
	{
	}
	
	class GotoFirstPageActor : HpdfActor
	{
	}

	class GotoEndPageActor : HpdfActor
	{
	}

	class GotoNextPageActor : HpdfActor
	{
	}

	class GotoPrevPageActor : HpdfActor
	{
	}

	/// <summary>
	/// 상태 표시줄에 입력한 쪽 번호(Enter)로 간다. 문서 밖의 번호나 숫자가 아닌 글은 쪽을 바꾸지 않는다.
	/// 포커스를 문서 뷰로 돌려 편집 상자가 업데이터로 현재 쪽을 다시 보이게 한다.
	/// </summary>
	class CurrentPageEditActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			Edit edit = args.Sender as Edit;
			if (frame == null || edit == null)
			{
				return false;
			}

			int page;
			TalretecParameterSet param = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_GOTO);
			// Non-numeric text is sent as page 0 rather than skipping the action.
			param.SetInt((int)HpdfSetId.HPDFSETID_GOTO.HPDFITID_GOTO_NUMBER, 5, int.TryParse(edit.Text, out page) ? page : 0);
			frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_STATUSBAR_CURRENT_PAGE, param);
			param.Dispose();

			// The action's result is ignored; the run succeeds once the set is sent and focus
			// returned.
			frame.ViewProxy.SetFocus();
			return true;
		}
	}
}
