/*
 * Puts a numeric up-down with a title label and a unit label onto a ToolStrip by hosting a
 * SpinControl in a ToolStripControlHost. Nearly every property is a pass-through. Title and Unit
 * settings go to the two labels inside SpinControl, and the numeric settings go to its
 * CustomNumericUpDown, so the host holds no state of its own. The one piece of behaviour is
 * relaying the up-down's ValueChanged. The hosting base subscribes it and republishes it as this
 * item's ValueChanged, with the ToolStripSpin as sender.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using RalveTor.Windows.Forms;

namespace Common.Controls
{
	/// <summary>
	/// 数値のアップダウンをツールストリップに配置する項目です。
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "フレームワークのクラスを継承している。")]
	[ToolStripItemDesignerAvailabilityAttribute(ToolStripItemDesignerAvailability.ToolStrip)]
	public class ToolStripSpin : ToolStripControlHost
	{
		#region ToolStripControlHost プロパティ

		/// <summary>
		/// Overrides the host's own Text so that reading, writing and designer-localized resources
		/// all go to the up-down's text field; the title and unit labels are reached only through
		/// Title and Unit.
		/// </summary>
		[System.ComponentModel.Localizable(true)]
		public override string Text
		{
			get
			{
				// NumericUpDown の Text を公開する
				return this.NumericUpDown.Text;
			}
			set
			{
				// NumericUpDown の Text の値を変更する
				this.NumericUpDown.Text = value;
			}
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// コントロールに関連付けられたタイトルを取得または設定します。
		/// </summary>
		[System.ComponentModel.Category("表示")]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Localizable(true)]
		[System.ComponentModel.Description("コントロールに関連付けられたタイトルです。")]
		public string Title
		{
			// Title and TitleAlign act on the title label inside SpinControl, not on the up-down,
			// so they never change the numeric value or its text.
			get
			{
				// TitleLabel の Text を公開する
				return this.Spin.TitleLabel.Text;
			}
			set
			{
				// TitleLabel の Text の値を変更する
				this.Spin.TitleLabel.Text = value;
			}
		}

		/// <summary>
		/// コントロール内のタイトルの位置を決定します。
		/// </summary>
		[System.ComponentModel.Category("表示")]
		[System.ComponentModel.DefaultValue(ContentAlignment.MiddleLeft)]
		[System.ComponentModel.Localizable(true)]
		[System.ComponentModel.Description("コントロール内のタイトルの位置を決定します。")]
		public ContentAlignment TitleAlign
		{
			get
			{
				// TitleLabel の TextAlign を公開する
				return this.Spin.TitleLabel.TextAlign;
			}
			set
			{
				// TitleLabel の TextAlign を変更する
				this.Spin.TitleLabel.TextAlign = value;
			}
		}

		/// <summary>
		/// コントロールに関連付けられた単位を取得または設定します。
		/// </summary>
		[System.ComponentModel.Category("表示")]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Localizable(true)]
		[System.ComponentModel.Description("コントロールに関連付けられた単位です。")]
		public string Unit
		{
			get
			{
				// UnitLabel の Text を公開する
				return this.Spin.UnitLabel.Text;
			}
			set
			{
				// UnitLabel の Text の値を変更する
				this.Spin.UnitLabel.Text = value;
			}
		}

		/// <summary>
		/// コントロール内の単位の位置を決定します。
		/// </summary>
		[System.ComponentModel.Category("表示")]
		[System.ComponentModel.DefaultValue(ContentAlignment.MiddleRight)]
		[System.ComponentModel.Localizable(true)]
		[System.ComponentModel.Description("コントロール内の単位の位置を決定します。")]
		public ContentAlignment UnitAlign
		{
			get
			{
				// UnitLabel の TextAlign を公開する
				return this.Spin.UnitLabel.TextAlign;
			}
			set
			{
				// UnitLabel の TextAlign を変更する
				this.Spin.UnitLabel.TextAlign = value;
			}
		}

		/// <summary>
		/// クリップボード経由の処理を有効にするかどうかを示す値を取得します。
		/// </summary>
		/// <value>クリップボード経由の処理を有効にするかどうかを示す値。有効の場合は true。それ以外の場合は false。</value>
		[System.ComponentModel.Category("動作")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Description("クリップボード経由の処理を有効にするかどうかを示します。")]
		public bool AllowClipboard
		{
			// Each DefaultValue attribute from here on only tells the designer when to serialize
			// or reset the property. The actual starting value is whatever CustomNumericUpDown
			// begins with.
			get
			{
				return this.Spin.UpDownControl.AllowClipboard;
			}
			set
			{
				this.Spin.UpDownControl.AllowClipboard = value;
			}
		}

		/// <summary>
		/// 指数表記による入力を有効にするかどうかを示す値取得または設定します。
		/// </summary>
		/// <value>指数表記による入力を有効にする場合は <c>true</c>。それ以外の場合は <c>false</c>。</value>
		/// <remarks>
		/// このプロパティが <c>true</c> を示す場合、DecimalDigits プロパティおよび DecimalPlace プロパティは無視されます。
		/// </remarks>
		[System.ComponentModel.Category("動作")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("指数表記による入力を有効にするかどうかを示します。このプロパティが true を示す場合、DecimalDigits プロパティおよび DecimalPlace プロパティは無視されます。")]
		public bool AllowExponent
		{
			// The wrapper only stores the flag. Per the summary, setting it true makes the up-down
			// ignore DecimalDigits and DecimalPlace and use ExponentMaximum and ExponentMinimum in
			// place of Maximum and Minimum.
			get
			{
				return this.Spin.UpDownControl.AllowExponent;
			}
			set
			{
				this.Spin.UpDownControl.AllowExponent = value;
			}
		}

		/// <summary>
		/// マイナス記号の入力を有効にするかどうかを示す値取得または設定します。
		/// </summary>
		/// <value>入力を有効にする場合は <c>true</c>。それ以外の場合は <c>false</c>。</value>
		[System.ComponentModel.Category("動作")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Description("マイナス記号の入力を有効にするかどうかを示します。")]
		public bool AllowMinus
		{
			get
			{
				return this.Spin.UpDownControl.AllowMinus;
			}
			set
			{
				this.Spin.UpDownControl.AllowMinus = value;
			}
		}

		/// <summary>
		/// 整数部の桁数を取得または設定します。
		/// </summary>
		/// <value>整数部の桁数</value>
		[System.ComponentModel.Category("動作")]
		[System.ComponentModel.DefaultValue(3)]
		[System.ComponentModel.Description("整数部の桁数を示します。")]
		public int DecimalDigits
		{
			get
			{
				return this.Spin.UpDownControl.DecimalDigits;
			}
			set
			{
				// Values pass through unchanged. This wrapper does no range or sign check, so any
				// rejection or clamping of a digit count happens in the up-down.
				this.Spin.UpDownControl.DecimalDigits = value;
			}
		}

		/// <summary>
		/// 小数点以下の桁数を取得または設定します。
		/// </summary>
		/// <value>DecimalPlace の値。</value>
		[System.ComponentModel.Category("動作")]
		[System.ComponentModel.DefaultValue(0)]
		[System.ComponentModel.Description("小数点以下の桁数を示します。")]
		public int DecimalPlace
		{
			get
			{
				return this.Spin.UpDownControl.DecimalPlace;
			}
			set
			{
				this.Spin.UpDownControl.DecimalPlace = value;
			}
		}

		/// <summary>
		/// 指数表記での入力を含めた小数点以下の表示方法を取得または設定します。
		/// </summary>
		/// <value>小数点以下の表示方法。</value>
		[System.ComponentModel.Category("表示")]
		[System.ComponentModel.DefaultValue(DecimalPlaceFormat.Normal)]
		[System.ComponentModel.Description("小数点以下の表示方法を示します。")]
		public DecimalPlaceFormat DecimalPlaceFormat
		{
			get
			{
				return this.Spin.UpDownControl.DecimalPlaceFormat;
			}
			set
			{
				this.Spin.UpDownControl.DecimalPlaceFormat = value;
			}
		}

		/// <summary>
		/// 指数表記を有効にした場合の数値のアップ ダウンコントロールの最大値を取得または設定します。
		/// </summary>
		/// <value>指数表記を有効にした場合の数値のアップ ダウンコントロールの最大値。</value>
		/// <remarks>
		/// Maximum と共に入力に使用されるプロパティです。指数表記入力の場合 Maximum は無視されます。
		/// </remarks>
		[System.ComponentModel.Category("データ")]
		[System.ComponentModel.DefaultValue(typeof(double), "99999")]
		[System.ComponentModel.Description("指数表記を有効にした場合の数値のアップ ダウンコントロールの最大値を示します。")]
		public double ExponentMaximum
		{
			// The exponent range is a separate pair of double properties. Setting Maximum or
			// Minimum here does not touch ExponentMaximum or ExponentMinimum, and the reverse is
			// also true.
			get
			{
				return this.Spin.UpDownControl.ExponentMaximum;
			}
			set
			{
				this.Spin.UpDownControl.ExponentMaximum = value;
			}
		}

		/// <summary>
		/// 指数表記を有効にした場合の数値のアップ ダウンコントロールの最小値を取得または設定します。
		/// </summary>
		/// <value>指数表記を有効にした場合の数値のアップ ダウンコントロールの最小値。</value>
		/// <remarks>
		/// Minimum と共に入力に使用されるプロパティです。指数表記入力の場合 Minimum は無視されます。
		/// </remarks>
		[System.ComponentModel.Category("データ")]
		[System.ComponentModel.DefaultValue(typeof(double), "-99999")]
		[System.ComponentModel.Description("指数表記を有効にした場合の数値のアップ ダウンコントロールの最小値を示します。")]
		public double ExponentMinimum
		{
			get
			{
				return this.Spin.UpDownControl.ExponentMinimum;
			}
			set
			{
				this.Spin.UpDownControl.ExponentMinimum = value;
			}
		}

		/// <summary>
		/// ボタンをクリックしたときに増減する量を取得または設定します。
		/// </summary>
		/// <value>ボタンをクリックしたときに増減する量。既定値は 1。</value>
		[System.ComponentModel.Category("データ")]
		[System.ComponentModel.DefaultValue(typeof(decimal), "1")]
		[System.ComponentModel.Description("ボタンをクリックするごとに増減する量を示します。。")]
		public decimal Increment
		{
			get
			{
				return this.Spin.UpDownControl.Increment;
			}
			set
			{
				this.Spin.UpDownControl.Increment = value;
			}
		}

		/// <summary>
		/// 数値のアップ ダウンコントロールの最大値を取得または設定します。
		/// </summary>
		/// <value>数値のアップ ダウンコントロールの最大値。</value>
		[System.ComponentModel.Category("データ")]
		[System.ComponentModel.DefaultValue(typeof(decimal), "99999")]
		[System.ComponentModel.Description("数値のアップ ダウンコントロールの最大値を示します。")]
		public decimal Maximum
		{
			get
			{
				return this.Spin.UpDownControl.Maximum;
			}
			set
			{
				// Maximum and Minimum are forwarded one at a time in the caller's order. The
				// wrapper does not reconcile them, so a Maximum below the current Minimum is left
				// for the up-down to handle.
				this.Spin.UpDownControl.Maximum = value;
			}
		}

		/// <summary>
		/// 数値のアップ ダウンコントロールの最小値を取得または設定します。
		/// </summary>
		/// <value>数値のアップ ダウンコントロールの最小値。</value>
		[System.ComponentModel.Category("データ")]
		[System.ComponentModel.DefaultValue(typeof(decimal), "-99999")]
		[System.ComponentModel.Description("数値のアップ ダウンコントロールの最小値を示します。")]
		public decimal Minimum
		{
			get
			{
				return this.Spin.UpDownControl.Minimum;
			}
			set
			{
				this.Spin.UpDownControl.Minimum = value;
			}
		}

		/// <summary>
		/// 入力範囲の検証方法を取得または設定します。
		/// </summary>
		/// <value>検証方法。</value>
		[System.ComponentModel.Category("動作")]
		[System.ComponentModel.DefaultValue(ValidateRangeAction.OnFocusLost)]
		[System.ComponentModel.Description("入力範囲の検証方法を示します。")]
		public ValidateRangeAction ValidateAction
		{
			get
			{
				return this.Spin.UpDownControl.ValidateAction;
			}
			set
			{
				// Sets when the up-down checks its input against the range. The default recorded
				// for the designer is to check when focus is lost.
				this.Spin.UpDownControl.ValidateAction = value;
			}
		}

		/// <summary>
		/// Overrides the item's Enabled so that both reads and writes go to the inner up-down. The
		/// getter therefore reports the up-down's state, and the labels' state is not consulted.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return this.Spin.UpDownControl.Enabled;
			}
			set
			{
				this.Spin.UpDownControl.Enabled = value;
			}
		}

		/// <summary>
		/// 数値アップダウンのプロパティを参照します。
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public CustomNumericUpDown NumericUpDown
		{
			// Returns the same instance as Spin.UpDownControl. It is hidden from the property grid
			// so that the designer does not show the nested control's properties a second time.
			get { return this.Spin.UpDownControl; }
		}

		/// <summary>
		/// ホストされるコントロールのプロパティを参照します。
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public SpinControl Spin
		{
			// Casts the hosted control back to SpinControl. Both constructors pass a new
			// SpinControl to the base, so every property that goes through Spin depends on Control
			// staying that type.
			get { return (SpinControl)this.Control; }
		}

		#endregion

		#region イベント

		/// <summary>
		/// Relayed from the up-down's ValueChanged by NumericUpDown_ValueChanged, so handlers
		/// receive this item rather than the inner control as sender.
		/// </summary>
		[System.ComponentModel.Category("プロパティ変更")]
		public event EventHandler ValueChanged;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// Each instance builds and owns its own SpinControl. No caller ever supplies the hosted
		/// control.
		/// </summary>
		public ToolStripSpin()
			: base(new SpinControl())
		{
		}

		/// <summary>
		/// Same as the parameterless constructor, but also passes the item name through to
		/// ToolStripControlHost.
		/// </summary>
		public ToolStripSpin(string name)
			: base(new SpinControl(), name)
		{
		}


		#endregion

		// Called to subscribe to events on the new control
		protected override void OnSubscribeControlEvents(Control control)
		{
			base.OnSubscribeControlEvents(control);
			// Subscribes through this.NumericUpDown, which resolves via this.Control, rather than
			// through the control parameter.
			this.NumericUpDown.ValueChanged += new EventHandler(NumericUpDown_ValueChanged);

		}

		// Called to unsubscribe to events on the new control
		protected override void OnUnsubscribeControlEvents(Control control)
		{
			base.OnUnsubscribeControlEvents(control);
			// A new delegate made from the same instance and method compares equal to the one
			// added, so this removes the earlier subscription.
			this.NumericUpDown.ValueChanged -= new EventHandler(NumericUpDown_ValueChanged);
		}

		private void NumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			// Replaces the sender with this item and passes the original event arguments on
			// unchanged.
			this.ValueChanged.Raise(this, e);
		}
	}
}
