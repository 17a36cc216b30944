namespace ImageEditor.Commands
{
	class TextBasedWatcher : StateWatcher
	{
		/// <summary>
		/// Enables the font commands only while the selection is a TextBased shape.
		/// </summary>
		protected override bool IsEnabled()
		{
			// Disable if nothing is selected or the selected shape is not text based
			if (View.SelectedShape == null || !(View.SelectedShape is Shapes.TextBased))
				return false;
			return true;
		}
	}
}
