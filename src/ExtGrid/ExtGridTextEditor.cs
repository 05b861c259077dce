using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
	/// <summary>
	/// Замена текста в ячейке таблицы на поле ввода.
	/// </summary>
	public class ExtGridTextEditor : TextBox, ExtGridEditorInterface
	{
		/// <summary>
		/// Владелец.
		/// </summary>
		ExtGrid owner;

		#region Constructor
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="grid">Таблица - владелец.</param>
		public ExtGridTextEditor(ExtGrid grid)
		{
			owner = grid;
		}

        public ExtGridTextEditor(ExtGrid grid, string initvalue)
        {
            owner = grid;
            Text = initvalue;
            SelectAll();
        }
		#endregion

		#region ExtGridEditorInterface Members
		/// <summary>
		/// Обработка специальных клавиш для окончания ввода или отмены ввода.
		/// </summary>
		/// <param name="e">Описание нажатой клавиши.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Return:
					// Enter and Escape are handled here and not passed to the TextBox, so the
					// owner grid finishes or cancels the edit before the editor reacts to the key.
					owner.EditFinish(true);
					e.Handled = true;
					return;
				case Keys.Escape:
					owner.EditCancel(true);
					e.Handled = true;
					return;
				default:
					base.OnKeyDown(e);
					return;
			}
		}

		/// <summary>
		/// Свойство доступа к значению, содержащемуся в этом поле.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public object EditedValue
		{
			get { return Text; }
			set
			{
				// Only strings are accepted, since Text cannot hold anything else; any other type
				// raises ArgumentException.
				if (value is string)
				{
					Text = (string)value;
				}
				else
				{
					throw new ArgumentException(
						"ExtGridTextEditor: Value must be string.");
				}
			}
		}

		/// <summary>
		/// Установка размеров и положения поля ввода.
		/// </summary>
		/// <param name="bounds">Размеры и положение.</param>
		public void EditorSetBounds(Rectangle bounds)
		{
			// Fixing both the minimum and maximum size to the cell size stops the TextBox from
			// resizing itself away from the cell bounds.
			MinimumSize = bounds.Size;
			MaximumSize = bounds.Size;
			Bounds = bounds;
		}
		#endregion
	}
}
