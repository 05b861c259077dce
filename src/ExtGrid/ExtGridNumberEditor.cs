using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalrator.ExtendedCSharpItems.Controls;

namespace Zalrator.ExtendedCSharpItems.ExtGrid
{
	/// <summary>
	/// Замена содержимого ячейки таблицы на редактор с ограниченной
	/// числовой строкой.
	/// </summary>
	public class ExtGridNumberEditor : NumberBox, ExtGridEditorInterface
	{
		/// <summary>
		/// Владелец.
		/// </summary>
		ExtGrid owner;

		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию - для использования вместо ReadOnly ячєйки.
		/// </summary>
		/// <param name="grid">Таблица - владелец.</param>
		public ExtGridNumberEditor(ExtGrid grid)
			: base()
		{
			owner = grid;
		}

		/// <summary>
		/// Конструктор с заполнением полей ввода.
		/// </summary>
		/// <param name="grid">Таблица - владелец.</param>
		/// <param name="min">Минимальное значение.</param>
		/// <param name="value">Текущее значение.</param>
		/// <param name="max">Максимальное значение.</param>
		public ExtGridNumberEditor(ExtGrid grid, uint min, uint value, uint max)
		{
			owner = grid;
			Min = min;
			// Max is set before Value, so Value is checked against the new range; setting it first
			// would check it against the old range of 0–100.
			Max = max;
			Value = value;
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
					// Enter and Escape are passed on to the NumberBox as well after the owner grid
					// has been notified, unlike the text editor, which stops them.
					owner.EditFinish(true);
					break;
				case Keys.Escape:
					owner.EditCancel(true);
					break;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Свойство доступа к редактируемому полю.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public object EditedValue
		{
			get
			{ return Value; }
			set
			{
				try
				{
					// Any value that converts to UInt32 is accepted. The range check in Value then
					// ignores out-of-range numbers without an error, while a failed conversion
					// raises ArgumentException.
					Value = Convert.ToUInt32(value);
				}
				catch
				{
					throw new ArgumentException(
						"ExtGridNumberEditor: Value must be UInt32, UInt16 or UInt8 type.");
				}
			}
		}

		/// <summary>
		/// Установка размеров и положения поля ввода.
		/// </summary>
		/// <param name="bounds">Размеры и положение.</param>
		public void EditorSetBounds(Rectangle bounds)
		{
			MinimumSize = bounds.Size;
			MaximumSize = bounds.Size;
			Bounds = bounds;
		}
		#endregion
	}
}
