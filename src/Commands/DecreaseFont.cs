using System.Drawing;

namespace ImageEditor.Commands
{
	[StateWatcher(typeof(TextBasedWatcher))]
	class DecreaseFont : Command
	{
		/// <summary>
		/// Kept off the undo stack because the SetFont it runs is what gets undone.
		/// </summary>
		public DecreaseFont(View view) : base(view, UndoOptions.DontAddToStack)
		{
		}

		protected override void Execute()
		{
			// Get the selected shape
			var shape = _view.SelectedShape as Shapes.TextBased;

			// Get its font
			Font font = shape.Font;

			// A font can't get any smaller than this
			if (font.Size - 1 <= 0)
				return;

			// Create a new font from the original but with a decrease in size
			var newFont = new Font(font.FontFamily, font.Size - 1, font.Style);

			// Create a command context and use it for executing the SetFont command
			var context = new SetFontContext { Shape = shape, NewFont = newFont };
			// Reached only when the result is above zero, so a 1 point font is left unchanged.
			_view.Controller.Execute(typeof(SetFont), context);
		}
	}
}
