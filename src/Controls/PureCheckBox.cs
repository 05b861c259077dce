using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Zalrator.ExtendedCSharpItems.Controls
{
	/// <summary>
	/// Пример реализации 3-х состояний чекбокса, как в WPF.
	/// </summary>
	/// <remarks>
	/// [2011-10-18, 16:24]
	/// </remarks>
	public class PureCheckBox : Control
	{
		#region Частные поля

		private int itemsize = 21;
		private int boxoffset = 4;
		private Point P;
		private Rectangle R;
		private SolidBrush BB;
		private Pen AP;
		private CheckState chCurValue; // текущее значение чекбокса
		private CheckState chNextValue; // следующее значение чекбокса
		private bool enableTriState; // включен 3-х состояный режим
		/// <summary>
		/// The mouse-up handler commits only when this flag is set, so a release that follows a
		/// press elsewhere never toggles the box.
		/// </summary>
		private bool boMouse; // для контроля события OnMouseUp Событие возникает и в случае если фокус на контроле был и мышь отпущена за пределами контрола. Этот флаг переходит в положение "включен", только если мышь была нажата на контроле.
		private System.Windows.Forms.VisualStyles.CheckBoxState chVisState;

		#endregion

		#region Конструкторы/Деструкторы

		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		public PureCheckBox()
		{

			this.R=new Rectangle(0,0,itemsize-1,itemsize-1);
			// The glyph is drawn at offset 4,4 inside the 21-pixel square, leaving a margin for
			// the focus frame around it.
			this.P=new Point(boxoffset,boxoffset);
			this.BB=new SolidBrush(this.BackColor);
			this.AP=new Pen(this.ForeColor);
			this.AP.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
			this.chCurValue=CheckState.Unchecked;
			this.chNextValue=CheckState.Checked;
			enableTriState=false;
			boMouse=false;
			chVisState=System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;

		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				this.BB.Dispose();
				this.AP.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Методы и свойства

		/// <summary>
		/// Следит за тем, находится ли флажок в установленном состоянии.
		/// </summary>
		/// <value>
		/// True: Флажок установлен.
		/// <para>False: Флажок снят.</para>
		/// </value>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		[
		Category("Behavior"),
		DefaultValue(false),
		Description("Следит за тем, находится ли флажок в установленном состоянии."),
		DisplayName("Checked")
		]
		public bool Checked
		{
			get
			{

				return chCurValue==CheckState.Checked;
			}

			set
			{

				if(value==true)
				{
					if(chCurValue==CheckState.Checked)
					{
						return;
					}
					else
					{
						chCurValue=CheckState.Checked;
						chNextValue=nextstate(chCurValue);
					}
				}
				else
				{
					if(chCurValue==CheckState.Unchecked)
					{
						return;
					}
					else
					{
						chCurValue=CheckState.Unchecked;
						chNextValue=nextstate(chCurValue);
					}
				}

				this.setvisual(chCurValue);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Состояние контрола.
		/// </summary>
		/// <value>
		/// CheckState: одно из трёх состояний
		/// </value>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		[
		Category("Behavior"),
		DisplayName("CheckState"),
		Description("Состояние контрола.")
		]
		public CheckState CheckState
		{
			get
			{

				return chCurValue;
			}

			set
			{
				// при установке в 3-х состояние, разрешать 3 состояние
				if(value==CheckState.Indeterminate) enableTriState=true;

				// не выполнять установку, если это же состояние уже установлено
				if(chCurValue==value) return;

				chCurValue=value;
				// chNextValue is kept as the successor of chCurValue after every assignment so
				// mouse-move previews stay in step with the current state.
				chNextValue=nextstate(chCurValue);

				this.setvisual(chCurValue);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Если установлено значение True, то элемент может иметь три различных состояния.
		/// </summary>
		/// <value>
		/// True: элемент может иметь три различных состояния
		/// <para>
		/// False: по умолчанию
		/// </para>
		/// </value>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		[
		Category("Behavior"),
		DefaultValue(false),
		Description("Если установлено значение True, то элемент может иметь три различных состояния."),
		DisplayName("ThreeState")
		]
		public bool TriState
		{
			get
			{

				return this.enableTriState;
			}

			set
			{
				// не выполнять установку, если это же состояние уже установлено
				if(enableTriState==value) return;

				this.enableTriState=value;

				// Turning three-state mode off while mixed falls back to Unchecked, since
				// Indeterminate cannot be reached again without it.
				if(!enableTriState && chCurValue==CheckState.Indeterminate)
				{
					chCurValue=CheckState.Unchecked;
					chNextValue=nextstate(chCurValue);
					this.setvisual(chCurValue);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Установка визуального состояния чекбокса
		/// </summary>
		/// <param name="st"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		private void setvisual(CheckState st)
		{
			switch(st)
			{
				case CheckState.Checked:
					this.newvisual(this.Enabled ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled);
				break;

				case CheckState.Unchecked:
					this.newvisual(this.Enabled ? System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
				break;

				case CheckState.Indeterminate:
					this.newvisual(this.Enabled ? System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.MixedDisabled);
				break;

			}
		}

		/// <summary>
		/// Установка визуального состояния с тригером перерисовки
		/// </summary>
		/// <param name="ns"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		private void newvisual(System.Windows.Forms.VisualStyles.CheckBoxState ns)
		{
			// Invalidates only when the drawn state really changes, which keeps repeated
			// mouse-move calls from repainting on every pixel.
			if(this.chVisState!=ns)
			{
				this.chVisState=ns;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Выбор следующего состояния чекбокса
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		private CheckState nextstate(CheckState st)
		{
			// Cycle is Unchecked to Checked to Indeterminate to Unchecked in three-state mode, and
			// Unchecked to Checked to Unchecked otherwise; any unexpected value falls back to
			// Unchecked.
			switch(st)
			{
				case CheckState.Unchecked:
					return CheckState.Checked;

				case CheckState.Checked:
					if(enableTriState)
						return CheckState.Indeterminate;
					else
						return CheckState.Unchecked;

				case CheckState.Indeterminate:
					return CheckState.Unchecked;

				default:
					return CheckState.Unchecked;
			}
		}

		#endregion

		#region События

		/// <summary>
		/// Событие при изменении состояния чекбокса
		/// </summary>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		public event System.EventHandler CheckedChanged;

		#endregion

		#region Заместители методов

		/// <summary>
		/// Процедура перерисовки контрола
		/// </summary>
		/// <param name="pe"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{

			Graphics gr=pe.Graphics;

			// The background is filled first so the previous glyph and focus frame are erased
			// before the new ones are drawn.
			gr.FillRectangle(BB,R);
			// The focus frame depends on Focused, which is why gaining and losing focus both
			// invalidate.
			if(this.Focused) // отображение индикации фокуса
			{
				gr.DrawRectangle(AP,R);
			}
			CheckBoxRenderer.DrawCheckBox(gr,P,this.chVisState);

		}

		/// <summary>
		/// Процедура изменения размеров контрола
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnSizeChanged(EventArgs e)
		{
			// The control is locked to itemsize by itemsize (21 by 21); setting min, max and size
			// together makes any resize snap back.
			Size NS=new Size(itemsize,itemsize);
			this.MinimumSize=NS;
			this.MaximumSize=NS;
			this.Size=NS;
			// R is one pixel smaller than the control (20 by 20 from 0,0) so the dotted focus
			// frame drawn with DrawRectangle stays inside the client area.
			R.Width=NS.Width-1;
			R.Height=NS.Height-1;

			base.OnSizeChanged(e);
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			// The pen and brush are created once and recoloured here, so the colour change only
			// shows after the repaint requested below.
			this.AP.Color=this.ForeColor;

			base.OnForeColorChanged(e);

			this.Invalidate();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			this.BB.Color=this.BackColor;

			base.OnBackColorChanged(e);

			this.Invalidate();
		}

		/// <summary>
		/// Процедура обработки события активности контрола
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// The visual state carries the Enabled flag, so it must be recomputed when Enabled
			// changes.
			this.setvisual(chCurValue);

			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Процедура обработки события потери фокуса
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnLostFocus(EventArgs e)
		{
			this.Invalidate();
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Процедура обработки события получения фокуса
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnGotFocus(EventArgs e)
		{
			this.Invalidate();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Процедура обработки событи нажатия кнопки на клавиатуре
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if( e.KeyData==Keys.Space && this.Enabled )
			{
				// On key down only the preview changes; the state itself is committed and
				// CheckedChanged raised on key up, so holding space shows the next state without
				// firing the event.
				chNextValue=nextstate(chCurValue);
				this.setvisual(chNextValue);
			}

			base.OnKeyDown(e);
		}

		/// <summary>
		/// Процедура обработки события отпускания кнопок плавиатуры
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if( e.KeyData==Keys.Space && this.Enabled )
			{
				// The committed state is advanced from chCurValue rather than copied from
				// chNextValue, so a Checked or TriState change between key down and key up still
				// yields a valid successor.
				chCurValue=nextstate(chCurValue);
				this.setvisual(chCurValue);

				if(CheckedChanged!=null)
				{ CheckedChanged(this,System.EventArgs.Empty); }
			}

			base.OnKeyUp(e);
		}

		/// <summary>
		/// Процедура обработки события нажатия кнопки мыши
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(this.Enabled && e.Button==System.Windows.Forms.MouseButtons.Left)
			{
				// Taking focus on click makes the dotted frame appear and lets the space bar act
				// on this control afterwards.
				this.Focus();
				chNextValue=nextstate(chCurValue);
				this.setvisual(chNextValue);
				boMouse=true;
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Процедура обработки события отпускания кнопки мыши
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(Enabled && e.Button==System.Windows.Forms.MouseButtons.Left && boMouse)
			{
				// Only a release inside R commits; releasing outside clears the press and draws
				// the current state again.
				if(R.Contains(e.Location))
				{
					// CheckedChanged is raised only for user toggles by space or click; setting
					// Checked, CheckState or TriState from code changes the state silently.
					chCurValue=nextstate(chCurValue);
					this.setvisual(chCurValue);

					if(CheckedChanged!=null)
					{ CheckedChanged(this,System.EventArgs.Empty); }
				}
				else
				{
					this.setvisual(chCurValue);
				}
				boMouse=false;
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Процедура обработки события перемещения указателя мыши
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// [2011-10-18, 16:24]
		/// </remarks>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(Enabled && boMouse)
			{
				if(R.Contains(e.Location))
				{
					// While the mouse is held, the box previews the state a click would produce
					// (chNextValue), pressed when the pointer is over R and normal when it leaves.
					switch(chNextValue)
					{
						case CheckState.Checked:
							this.newvisual(System.Windows.Forms.VisualStyles.CheckBoxState.CheckedPressed);
						break;

						case CheckState.Unchecked:
							this.newvisual(System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedPressed);
						break;

						case CheckState.Indeterminate:
							this.newvisual(System.Windows.Forms.VisualStyles.CheckBoxState.MixedPressed);
						break;
					}
				}
				else
				{
					switch(chNextValue)
					{
						case CheckState.Checked:
							this.newvisual(System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
						break;

						case CheckState.Unchecked:
							this.newvisual(System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
						break;

						case CheckState.Indeterminate:
							this.newvisual(System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
						break;
					}
				}
			}

			base.OnMouseMove(e);
		}
		#endregion
	}
}
