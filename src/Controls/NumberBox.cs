using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zalrator.ExtendedCSharpItems.Controls
{
	/// <summary>
	/// Реализация целочисленного текстового поля с ограничением количества цифр числа и
	/// вводом числа согласно ограничениям.
	/// </summary>
	public class NumberBox : TextBox
	{
		/// <summary>
		/// Событие, вызываемое при изменении значения.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Минимальное значение.
		/// </summary>
		uint uMin = 0;

		/// <summary>
		/// Максимальное значение.
		/// </summary>
		uint uMax = 100;

		/// <summary>
		/// Значение по умолчанию.
		/// </summary>
		uint uDef;

		/// <summary>
		/// Текущее значение.
		/// </summary>
		uint uValue;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public NumberBox()
			:base()
		{ }

		#region Properties

		/// <summary>
		/// Чтение/запись минимального значения.
		/// </summary>
		public uint Min
		{
			get { return uMin; }
			// Min and Max are not checked against each other or against the current value; SetMax
			// does check the maximum against Min.
			set { uMin = value; }
		}

		/// <summary>
		/// Чтение/запись максимального значения.
		/// </summary>
		public uint Max
		{
			get { return uMax; }
			set { uMax = value; }
		}

		/// <summary>
		/// Чтение/запись умолчательного значения.
		/// </summary>
		public uint Default
		{
			get { return uDef; }
			set { uDef = value; }
		}

		/// <summary>
		/// Чтение/запись значения.
		/// </summary>
		public uint Value
		{
			get
			{
				// The getter clamps into [Min, Max], so a typed value that is out of range still
				// reads as in range.
				if (uValue < uMin) return uMin;
				if (uValue > uMax) return uMax;
				return uValue;
			}
			set
			{
				// A value outside [Min, Max] is ignored without an error, and the text stays as it
				// was.
				if (value >= uMin && value <= uMax)
				{
					uValue = value;
					base.Text = value.ToString();
				}
			}
		}

		/// <summary>
		/// Чтение текста (для избежания использования).
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string Text
		{
			get { return base.Text; }
		}
		#endregion

		#region Methods

		public void SetMax(uint value)
		{
			// A maximum below Min is refused, so Min ≤ Max still holds after SetMax.
			if (uMin > value) return;
			uMax = value;
			value = uValue;
			// The value as typed is compared, since Value reads clamped, so the text drops to the
			// new maximum when it was above it.
			if (value > uMax) Value = uMax;
		}
		
		/// <summary>
		/// Обработка изменения значения.
		/// </summary>
		/// <param name="e">Параметры события.</param>
		protected override void OnTextChanged(EventArgs e)
		{
			uint number;
			bool boChanged = false;
			// Text that does not parse, such as an empty string, keeps the last uValue.
			if (uint.TryParse(Text, out number))
			{
				if (number != uValue)
				{
					uValue = number;
					boChanged = true;
				}
			}
			base.OnTextChanged(e);
			if (boChanged)
				if (ValueChanged != null) ValueChanged(this, e);
		}

		/// <summary>
		/// Обработка нажатой клавиши.
		/// </summary>
		/// <param name="e">Ссылка на параметры события KeyDown</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Delete:
				case (Keys.Delete | Keys.Shift):
					if (!DeleteKeys()) { e.Handled = true; return; }
					break;
				case (Keys.Insert | Keys.Shift):
					if (Clipboard.ContainsText() && !InsertKeys(Clipboard.GetText()))
					{ e.Handled = true; return; }
					break;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Переопределение функции проверки введенного символа.
		/// </summary>
		/// <param name="e">Ссылка на параметры события KeyPress</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				case (char)0x08:		// backspace
					if (!BackspaceKeys()) { e.Handled = true; return; }
					break;
				case (char)0x16:		// ctrl+v
					if (Clipboard.ContainsText() && !InsertKeys(Clipboard.GetText()))
					{ e.Handled = true; return; }
					break;
				case (char)0x18:		//ctrl+x
					if (!DeleteKeys()) { e.Handled = true; return; }
					break;
				case '0':				// цифры
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					if (!InsertKeys(e.KeyChar.ToString()))
					{ e.Handled = true; return; }
					break;
				default:					// все остальное недопустимо
					e.Handled = true;
					return;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Обработка смены фокуса - исправление ошибочного ввода.
		/// </summary>
		/// <param name="e">Параметры события.</param>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (Text.Length == 0)
			{
				// An empty box is refilled with the default when focus leaves.
				base.Text = uDef.ToString();
				return;
			}
			uint result;
			// result is 0 when the parse fails, so the Min check below can then replace the
			// default with Min when Min is above 0.
			if (!uint.TryParse(Text, out result))
				base.Text = uDef.ToString();
			if (result < uMin)
				base.Text = uMin.ToString();
			if (result > uMax)
				base.Text = uMax.ToString();
		}
		#endregion

		#region Auxiliary methods

		/// <summary>
		/// Проверка строки.
		/// </summary>
		/// <param name="S">Строка для проверки.</param>
		/// <returns>Признак правильности строки.</returns>
		bool CheckString(string S)
		{
			uint number;

			// совсем правильная
			if (!uint.TryParse(S, out number)) return false;

			// не больше максимального значения
			return number <= uMax;
		}

		/// <summary>
		/// Обработка нажатия клавиши Delete.
		/// </summary>
		/// <returns>Признак допускаемости нажатия.</returns>
		bool DeleteKeys()
		{
			string S = Text;

			if (SelectionStart >= S.Length) return true;

			S = S.Remove(SelectionStart,
				SelectionLength < 1 ? 1 : SelectionLength);
			if (String.IsNullOrEmpty(S)) return true;

			return CheckString(S);
		}

		/// <summary>
		/// Обработка нажатия клавиши Backspace.
		/// </summary>
		/// <returns>Признак допускаемости нажатия.</returns>
		bool BackspaceKeys()
		{
			string S = Text;

			if (SelectionLength > 0)
			{
				S = S.Remove(SelectionStart, SelectionLength);
			}
			else
			{
				if (SelectionStart > 0)
				{
					S = S.Remove(SelectionStart - 1, 1);
				}
			}

			if (String.IsNullOrEmpty(S)) return true;

			return CheckString(S);
		}

		/// <summary>
		/// Проверка вводимой строки.
		/// </summary>
		/// <param name="ins">Вводимая строка.</param>
		/// <returns>Признак правильности строки.</returns>
		bool InsertKeys(string ins)
		{
			string S = Text;

			if (SelectionLength > 0)
				S = S.Remove(SelectionStart, SelectionLength);

			S = S.Insert(SelectionStart, ins);

			return CheckString(S);
		}
		#endregion
	}
}
