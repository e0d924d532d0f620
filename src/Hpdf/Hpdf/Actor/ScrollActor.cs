namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
	using Talretec.Office.Dlg;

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

	class CurrentPageEditActor : HpdfActor
	{
	}
}
