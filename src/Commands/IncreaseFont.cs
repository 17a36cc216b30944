using System.Drawing;

namespace ImageEditor.Commands
{
	[StateWatcher(typeof(TextBasedWatcher))]
	class IncreaseFont : Command
	{
		/// <summary>
		/// Kept off the undo stack because the SetFont it runs is what gets undone.
		/// </summary>
		public IncreaseFont(View view) : base(view, UndoOptions.DontAddToStack)
		{
		}

		protected override void Execute()
		{
			// Get the selected shape
			var shape = _view.SelectedShape as Shapes.TextBased;

			// Get its font
			Font font = shape.Font;

			// Create a new font from the original but with an increase in size
			var newFont = new Font(font.FontFamily, font.Size + 1, font.Style);

			// Create a command context and use it for executing the SetFont command
			var context = new SetFontContext { Shape = shape, NewFont = newFont };
			// For example a 12 point font becomes 13 points with the same family and style.
			_view.Controller.Execute(typeof(SetFont), context);
		}
	}
}
