using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace Zalrator.ExtendedCSharpItems.Controls
{
	/// <summary>
	/// Реализация TextBox для ввода вещественных чисел.
	/// </summary>
	public class FloatBox : TextBox
	{
		/// <summary>
		/// Сообщение о перерисовке окна.
		/// </summary>
		const int WM_PAINT = 0x000F;

		/// <summary>
		/// Форматировщик чисел.
		/// </summary>
		static IFormatProvider nfp = new NumberFormatInfo();

		/// <summary>
		/// Перо для подчеркивания строки недоступности.
		/// </summary>
		static Pen pen = new Pen(Color.Red, 1);

		/// <summary>
		/// Событие об изменении значения ввода.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Таблица переходов КДА
		/// </summary>
		static sbyte[,] at = {	{ 1, 2, -1, 5 },		// 0 - begin
								{ -1, 2, -1, 5 },		// 1 - sign
								{ -1, -1, -1, 7 },		// 2 - point
								{ 4, -1, -1, 8 },		// 3 - exponent
								{ -1, -1, -1, 8 },		// 4 - exp sign
								{ -1, 6, 3, 5 },		// 5 - digits
								{ -1, -1, 3, 6 },		// 6 - fraction
								{ -1, -1, 3, 7 },		// 7 - fraction digits
								{ -1, -1, -1, 8 }		// 8 - exp digits
		};

		/// <summary>
		/// Текущее значение числа типа Double.
		/// </summary>
		double dValue;

		/// <summary>
		/// Признак допустимости предложенной строки.
		/// </summary>
		bool boValid;

		/// <summary>
		/// Признак допустимости отображаемой строки.
		/// </summary>
		bool boVisualValid;

		/// <summary>
		/// Признак выбора короткого типа представления вещественных чисел.
		/// </summary>
		bool boShort;

		//==========================================================================================================

		/// <summary>
		/// Конструктор, инициализирующий строку нулем.
		/// </summary>
		public FloatBox()
		{
			// Starts from a parsable "0" so that Value and IsValid agree before the user types
			// anything.
			dValue = 0;
			boValid = true;
			boVisualValid = true;
			Text = "0";
			// The pen is static and shared by every instance, so each constructor setting the dot
			// style applies it to all FloatBox controls.
			pen.DashStyle = DashStyle.Dot;
			boShort = false;
		}

		/// <summary>
		/// Конструктор с указанием начального значения типа Double.
		/// </summary>
		/// <param name="value">Начальное значение.</param>
		public FloatBox(double value)
		{
			SetValue(value);
			boValid = true;
			boVisualValid = true;
			pen.DashStyle = DashStyle.Dot;
		}

		/// <summary>
		/// Конструктор с указанием начального значения типа Float.
		/// </summary>
		/// <param name="value">Начальное значение.</param>
		public FloatBox(float value)
		{
			SetValue(value);
			boValid = true;
			boVisualValid = true;
			pen.DashStyle = DashStyle.Dot;
		}

		/// <summary>
		/// Свойство, указывающее на допустимость предложенного значения.
		/// </summary>
		public bool IsValid { get { return boValid; } }

		/// <summary>
		/// Текущее значение.
		/// </summary>
		public double Value { get { return dValue; } }

		/// <summary>
		/// Замена введенного значения. Устанавливается признак короткого типа Float.
		/// </summary>
		/// <param name="value">Новое значение типа Float.</param>
		public void SetValue(float value)
		{
			// Infinity and NaN are stored as 0, so Value always stays finite after SetValue.
			if (float.IsInfinity(value) || float.IsNaN(value)) value = 0;
			// The float is formatted first and the text is parsed back, so dValue holds the
			// shortest decimal form the float prints as, not its exact binary widening to double.
			string S = value.ToString();
			dValue = Double.Parse(S);
			Text = S;
			// Marks the box as float-typed, so GetValue rejects any text outside the Single range
			// from now on.
			boShort = true;
		}

		/// <summary>
		/// Замена введенного значения.  Устанавливается признак полного типа Double.
		/// </summary>
		/// <param name="value">Новое значение типа Double.</param>
		public void SetValue(double value)
		{
			if (double.IsInfinity(value) || double.IsNaN(value)) value = 0;
			dValue = value;
			// A double value clears the float restriction that an earlier float SetValue may have
			// set, before the new text is checked.
			boShort = false;
			Text = value.ToString();
		}

		/// <summary>
		/// Замена введенного значения. Предполагается, что вводимое значение 
		/// целое число, которое необходимо отобразить с постановкой десятичной 
		/// точки в нужную позицию.
		/// </summary>
		/// <param name="value">Новое значение типа Double.</param>
		public void SetValue(double value, ushort decimals)
		{
			if (double.IsInfinity(value) || double.IsNaN(value)) value = 0;
			// The integer is scaled down by 10^decimals; for example 12345 with decimals 2 becomes
			// 123.45.
			SetValue(value / Math.Pow(10, decimals));
		}

		/// <summary>
		/// Получить текущее введенное значение, считая это значение целым и 
		/// установить точку согласно значению параметра.
		/// </summary>
		/// <param name="value">Компонента для хранения результата.</param>
		/// <param name="decimals">Позиция для установки десятичной точки.</param>
		/// <returns>Признак правильности значения.</returns>
		public bool GetValue(out double value, ushort decimals)
		{
			// The text must already parse as a number before it is rebuilt as a scaled integer; an
			// unparsable text returns false and leaves value as set by that parse.
			if (!GetValue(Text, out value)) return false;

			if (decimals == 0) return true;

			string strnumber = String.Empty;

			// удаление всех пробелов
			foreach (char ch in Text)
			{
				switch (ch)
				{
					case ' ':				// пробелы не учитываем
						break;
					case ',':				// десятичная точка всегда в виде '.'
						strnumber += '.';
						break;
					case 'e':				// экспонента всегда в виде 'E'
						strnumber += 'E';
						break;
					default:				// остальные символы учитываем непосредственно
						strnumber += ch;
						break;
				}
			}
			
			// удаление знака
			string strsign = String.Empty;
			// The sign is taken off so that the integer and fraction split below sees only digits,
			// a point and an exponent.
			switch (strnumber[0])
			{
				case '-':
					strsign = "-";
					strnumber = strnumber.Remove(0, 1);
					break;
				case '+':
					strnumber = strnumber.Remove(0, 1);
					break;
			}

			// определение и выделение экспоненты
			int exp = 0;
			int i = strnumber.IndexOf('E');
			if (i != -1)
			{
				// The exponent text is parsed without a TryParse, so an exponent that has no
				// digits after E makes int.Parse throw here.
				exp = int.Parse(strnumber.Substring(i + 1));
				strnumber = strnumber.Substring(0, i);
			}
			
			// выделение целой и дробной частей
			string strint, strfract;
			i = strnumber.IndexOf('.');
			if (i ==-1)
			{
				strint = strnumber;
				strfract = String.Empty;
			}
			else
			{
				strfract = strnumber.Substring(i + 1);
				// A leading point such as ".5" gets the integer part "0".
				if (i == 0) strint = "0";
				else strint = strnumber.Substring(0, i);
			}

			// The point moves right by decimals places. For example "1.2345" with decimals 2 gives
			// "123.45E0", and "1.2" with decimals 3 gives "12E2", which is 1200.
			if (String.IsNullOrEmpty(strfract))
			{
				// дробной части нет
				exp += decimals;
			}
			else if (decimals <= strfract.Length)
			{
				// дробь длиннее сдвига точки
				strint += strfract.Substring(0, decimals);
				strfract = strfract.Substring(decimals);
			}
			else
			{
				// сдвиг точки длиннее дроби
				strint += strfract;
				// Only the digits the fraction could not supply remain, and they go into the
				// exponent.
				decimals -= (ushort)strfract.Length;
				strfract = String.Empty;
				exp += decimals;
			}

			// установка результирующей строки со знаком
			if (String.IsNullOrEmpty(strfract))
				strnumber = String.Format("{0}{1}E{2}", strsign, strint, exp);
			else
				strnumber = String.Format("{0}{1}.{2}E{3}", strsign, strint, strfract, exp);

			// преобразование в Double с форматом с плавающей точкой
			return Double.TryParse(strnumber, NumberStyles.Float, nfp, out value);
		}

		/// <summary>
		/// Получить текущее введенное значение, считая это значение целым и 
		/// вычислить положение десятичной точки. Точка выделяется автоматически
		/// выделение делается автоматически.
		/// </summary>
		/// <param name="value">Полученное значение.</param>
		/// <param name="decimals">Количество цифр в дробной части.</param>
		/// <returns>Признак правильности ввода.</returns>
		public bool GetDecimals(out double value, out ushort decimals)
		{
			value = 0;
			decimals = 0;

			// получить значение с плавающей экспонентой
			if (!GetValue(Text, out value)) return false;

			string strnumber = String.Empty;

			// удаление всех пробелов
			foreach (char ch in Text)
			{
				switch (ch)
				{
					case ' ':				// пробелы не учитываем
						break;
					case ',':				// десятичная точка всегда в виде '.'
						strnumber += '.';
						break;
					case 'e':				// экспонента всегда в виде 'E'
						strnumber += 'E';
						break;
					default:				// остальные символы учитываем непосредственно
						strnumber += ch;
						break;
				}
			}
			
			// удаление знака
			string strsign = String.Empty;
			switch (strnumber[0])
			{
				case '-':
					strsign = "-";
					strnumber = strnumber.Remove(0, 1);
					break;
				case '+':
					strnumber = strnumber.Remove(0, 1);
					break;
			}

			// определение и выделение экспоненты
			int exp = 0;
			int i = strnumber.IndexOf('E');
			if (i != -1)
			{
				exp = int.Parse(strnumber.Substring(i + 1));
				strnumber = strnumber.Substring(0, i);
			}
			
			// выделение целой и дробной частей
			string strint, strfract;
			i = strnumber.IndexOf('.');
			if (i ==-1)
			{
				strint = strnumber;
				strfract = String.Empty;
			}
			else
			{
				strfract = strnumber.Substring(i + 1);
				if (i == 0) strint = "0";
				else strint = strnumber.Substring(0, i);
			}
			
			// удаление нулей справа в дробной части
			for (i = strfract.Length - 1; i >=0; i--)
			{
				if (strfract[i] != '0') break;
				strfract = strfract.Remove(i);
			}

			// Each remaining fraction digit lowers the exponent by one, so the digits can be read
			// as a single integer. For example "12.340" gives the digits 1234 and an exponent of
			// -2.
			exp -= strfract.Length;

			// если экспонента положительная, то чисто целое
			if (exp >= 0)
			{
				// A non-negative exponent means there is no fraction, so decimals is 0 and the
				// exponent stays in the parsed text.
				strnumber = String.Format("{0}{1}{2}E{3}", strsign, strint, strfract, exp);
				decimals = 0;
				return double.TryParse(strnumber, out value);
			}

			// целая часть имеет и дробную часть
			exp = -exp;

			// decimals is a ushort, so a point shift larger than 65535 places cannot be returned.
			if (exp > ushort.MaxValue) return false;

			decimals = (ushort)exp;

			strnumber = String.Format("{0}{1}{2}", strsign, strint, strfract);
			return double.TryParse(strnumber, out value);
		}

		//==========================================================================================================
		// Переопределенные методы

		/// <summary>
		/// Определение значения свойства.
		/// </summary>
		public override string Text { get { return base.Text; } }	// override

		/// <summary>
		/// Обработка потери фокуса ввода. Правильное значение отображается в полном объеме, 
		/// а неправильное - с подчеркиванием.
		/// </summary>
		/// <param name="e">Параметры события.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// The underline state is only updated when focus is lost, so an invalid text is not
			// underlined while the user is still typing.
			boVisualValid = boValid;
			Invalidate();
		}

		/// <summary>
		/// Обработка приобретения фокуса ввода. Значение устанавливается в полном объеме.
		/// </summary>
		/// <param name="e">Параметры события.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (!boVisualValid)
			{
				// если отображалась неправильная строка, но ее можно исправить - отобразить
				if (CheckValue(Text))
				{
					boVisualValid = true;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Проверка изменившейся строки.
		/// </summary>
		/// <param name="e">Параметры события.</param>
		protected override void OnTextChanged(EventArgs e)
		{
			// The base handler runs before validation, so TextChanged subscribers are called
			// before ValueChanged.
			base.OnTextChanged(e);		// до обработки ввода, чтобы получить фокус

			double value;
			if (GetValue(Text, out value))
			{
				// есть правильное число
				if (value != dValue)
				{
					// значение изменилось - вызвать обработчик
					dValue = value;
					if (ValueChanged != null) ValueChanged(this, e);
				}
				boValid = true;
				if (!boVisualValid)
				{
					// отображалась неправильная строка - отобразить правильную
					boVisualValid = true;
					Invalidate();
				}
			}
			else
			{
				boValid = false;
				// Text that is not a number yet but still fits the grammar, such as "1e" or "-",
				// is not underlined; only text that fits no grammar is.
				if (CheckValue(Text))
				{
					// отображалась неправильная строка, но ее можно исправить - вывести
					if (!boVisualValid)
					{
						boVisualValid = true;
						Invalidate();
					}
				}
				else
				{
					// правильное значение получить нельзя
					if (boVisualValid)
					{
						boVisualValid = false;
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Переопределение функции проверки нажатой клавиши.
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
					// Shift+Insert pastes are checked with the same rule as typed characters, so a
					// paste can be rejected.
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
				default:
					// Only characters the grammar knows can be typed. Their order is not checked
					// here, only that each character is allowed.
					if (Char2Event(e.KeyChar) < 0)
					{ e.Handled = true; return; }
					else
						if (!InsertKeys(e.KeyChar.ToString()))
						{ e.Handled = true; return; }
					break;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Обработчик всех сообщений - перехватываем WM_PAINT.
		/// </summary>
		/// <param name="m">Параметры сообщения.</param>
		protected override void WndProc(ref Message m)
		{
			// The base control paints first and the bottom pixel row is painted over it
			// afterwards. Without this, the underline would be drawn over by the base paint.
			base.WndProc(ref m);
			if (m.Msg == WM_PAINT)
			{
				Graphics g = CreateGraphics();
				int Y = ClientSize.Height - 1;
				if (Enabled)
				{
				    if (boVisualValid)
				    {
					    // The last row is filled with the window colour so that a stale underline
					    // from an earlier invalid state is erased.
					    g.FillRectangle(SystemBrushes.Window, 0, Y, Width, Y);
				    }
				    else
				    {
					    // The underline spans the measured text width minus 3 pixels, so it ends
					    // under the last character.
					    int X = Convert.ToInt32(g.MeasureString(Text, Font).Width) - 3;
					    g.DrawLine(pen, 0, Y, X, Y);
					    g.FillRectangle(SystemBrushes.Window, X, Y, Width - X, Y);
				    }
				}
				else
				{
				    g.FillRectangle(SystemBrushes.Control, 0, Y, Width, Y);
				}
				g.Dispose();
			}
		}
		//==========================================================================================================

		/// <summary>
		/// Преобразует введенный символ в символьное событие.
		/// </summary>
		/// <param name="ch">Анализируемый символ.</param>
		/// <returns>Символьное событие: -1 - ошибочное; 0 - знак; 1 - точка; 2- экспонента; 3- цифра.</returns>
		sbyte Char2Event(char ch)
		{
			switch (ch)
			{
				case '+':
				case '-':
					return 0;
				case ',':
				case '.':
					return 1;
				case 'e':
				case 'E':
					return 2;
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					return 3;
			}
			return -1;
		}

		/// <summary>
		/// Проверка строки на получение из нее значения типа double 
		/// без проверки фактического диапазона. Проверяется правильность 
		/// ее формата и соответствие типу если int32 или float. 
		/// </summary>
		/// <param name="S">Строка.</param>
		/// <param name="value">Полученное из строки значение.</param>
		/// <returns>Признак правильности строки.</returns>
		bool GetValue(string S, out double value)
		{
			// The current culture is tried first, without digit grouping, and the fallback format
			// provider second with "," read as ".", so either point is parsed as a point.
			if (!double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
			{
				if (!double.TryParse(S.Replace(',', '.'), NumberStyles.Float,
					nfp, out value))
				{
					value = Double.NaN;
					return false;
				}
			}

			// значение есть - если тип числа Float - проверяется
			// соответствие формату System.Single
			if (boShort)
			{
				// A float-typed box rejects values beyond the Single range even though the text
				// parses as a double.
				if (value > Single.MaxValue)
				{
					value = Double.PositiveInfinity;
					return false;
				}
				if (value < Single.MinValue)
				{
					value = Double.NegativeInfinity;
					return false;
				}

				try
				{
					Convert.ToSingle(value);
				}
				catch
				{
					value = Double.NaN;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Переход по автомату для определения правильного формата строки.
		/// </summary>
		/// <param name="S">Проверяемая строка.</param>
		/// <returns>Признак правильности формата.</returns>
		bool CheckValue(string S)
		{
			// State 0 is the start. Each character maps to an event (0 sign, 1 point, 2 exponent,
			// 3 digit), and a -1 in the table rejects the text. The end state is not checked, so
			// incomplete prefixes such as "1e" or "-" pass.
			sbyte ae = 0;

			foreach (char ch in S)
			{
				sbyte ce = Char2Event(ch);
				if (ce < 0) return false;
				sbyte ne = at[ae, ce];
				if (ne < 0) return false;
				ae = ne;
			}
			return true;
		}
		
		/// <summary>
		/// Прверка всех символов строки на соответствие отображаемому значению.
		/// </summary>
		/// <param name="S">Проверяемая строка.</param>
		/// <returns>Признак правильности строки.</returns>
		bool CheckString(string S)
		{
			foreach (char ch in S)
			{
				// Only the character set is checked, not the order; the order is checked later in
				// OnTextChanged.
				if (Char2Event(ch) < 0) return false;
			}
			return true;
		}

		/// <summary>
		/// Обработка нажатия клавиши Delete.
		/// </summary>
		/// <returns>Признак допускаемости нажатия.</returns>
		bool DeleteKeys()
		{
			string S = Text;

			if (SelectionStart >= S.Length) return true;
			
			// With no selection, Delete removes the single character after the caret.
			S = S.Remove(SelectionStart, SelectionLength < 1 ? 1 : SelectionLength);
			// Text left empty is allowed, so the user can clear the box completely.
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

			// The pasted or typed text replaces the selection at the caret, which gives the string
			// the edit would produce.
			S = S.Insert(SelectionStart, ins);

			return CheckString(S);
		}
	}
}
