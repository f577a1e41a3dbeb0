/*
 * A Windows Forms setup helper that checks the registry for an installed runtime, offers a browser
 * link to that runtime's download page when it is missing, and then downloads and optionally runs
 * a setup file. Main_Load hides the result, runtime download and system download controls.
 * btn_実行_Click fills the four string fields, runs the registry check and reveals whichever
 * controls apply. The two download handlers read those fields afterwards. Each control property's
 * setter moves its Click handler from the old control to the new one, so the assignments in
 * InitializeComponent are what wire every button to its handler.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace WindowsApp1
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by btn_実行_Click and read by btn_ダウンロード_Click. The runtime download button stays
        /// hidden until the check has run, so the field is filled before it is used.
        /// </summary>
        private string strURL;
        /// <summary>
        /// Taken from the MelsatoURL app setting each time the check runs. It becomes the source
        /// address for btn_system_download_Click.
        /// </summary>
        private string strMelsatoURL;
        private string strFileName;
        /// <summary>
        /// The file name the save dialog suggests. The user may choose a different path, and the
        /// download and launch both use the chosen path.
        /// </summary>
        private string strDownLoadFileName;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The backing fields below are read and replaced only through the internal properties of
        /// the same name, whose setters keep the Click subscriptions on the current control.
        /// </summary>
        private Button _btn_実行;
        private Button _btn_ダウンロード;
        private Label _Label2;
        private Label _lbl_system_exp_2;
        private PictureBox _PictureBox1;
        private Label _Label1;
        private Label _lbl_runtime_result;
        private Button _btn_system_download;
        private Button _btn_close;


        /// <summary>
        /// Load is subscribed before InitializeComponent runs, so Main_Load fires once the form is
        /// shown and all controls exist.
        /// </summary>
        public Main()
        {
            Load += Main_Load;
            InitializeComponent();
        }

        private void Main_Load(System.Object sender, System.EventArgs e)
        {
            // Starts the form with only the check button, the fixed headings and the close button
            // visible. btn_実行_Click reveals the rest later.
            lbl_runtime_result.Visible = false;
            //エラー部分であるダウンロードボタンと、ファイル情報を非表示
            lbl_file.Visible = false;
            lbl_filename.Visible = false;
            btn_ダウンロード.Visible = false;
            lbl_system_exp.Visible = false;
            lbl_system_exp_2.Visible = false;
            btn_system_download.Visible = false;
        }

        //チェック開始ボタン
        private void btn_実行_Click(System.Object sender, System.EventArgs e)
        {
            //ランタイムのダウンロードページとファイル名、システムのセットアップファイルの設定
            strURL = "https://www.microsoft.com/ja-jp/download/details.aspx?id=10910";
            // Shown in lbl_filename when the check finds the runtime missing.
            strFileName = "AccessRuntime_x86_ja-jp.exe";
            // Read again on every check, so a changed config value is used the next time the
            // button is clicked.
            strMelsatoURL = ConfigurationManager.AppSettings["MelsatoURL"];
            // Matches the file name given in the text of lbl_system_exp_2.
            strDownLoadFileName = "setup_32.exe";

            //Access2010のランタイムがインストールされているか、レジストリで確認
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Access\InstallRoot");
            // OpenSubKey returns null when the subkey is absent, and the code treats that as
            // "runtime not installed".
            if (key == null)
            {
                //未インストールのため、ダウンロードボタンとファイル情報を表示
                lbl_filename.Text = strFileName;
                lbl_file.Visible = true;
                lbl_filename.Visible = true;
                btn_ダウンロード.Visible = true;
                // Disabled here, and enabled again only by btn_ダウンロード_Click. The user has to open
                // the runtime page before the system download is allowed.
                btn_system_download.Enabled = false;
            }
            else
            {
                // The key is opened only to test whether it exists, so it is closed at once.
                key.Close();
                lbl_runtime_result.Text = "Access2010のランタイムはインストールされています。";
                // Also re-enables the button when an earlier check had disabled it.
                btn_system_download.Enabled = true;
            }
            // In the missing case the label keeps its designer text, which tells the user to use
            // the download page button.
            lbl_runtime_result.Visible = true;

            //システムのダウンロード部分を表示
            lbl_system_exp.Visible = true;
            lbl_system_exp_2.Visible = true;
            btn_system_download.Visible = true;
        }

        private void Label1_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void lbl_バージョン_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void btn_ダウンロード_Click(System.Object sender, System.EventArgs e)
        {
            // Late-bound COM automation. CreateObject starts the object named by the ProgID, and
            // the later calls resolve Navigate and Visible by name at run time.
            object IE = Interaction.CreateObject("InternetExplorer.Application", "");
            // Passes strURL as the single argument to Navigate. The last argument makes the call
            // ignore a return value.
            NewLateBinding.LateCall(IE, null, "Navigate", new object[] { strURL }, null, null, null, true);
            NewLateBinding.LateSet(IE, null, "Visible", new object[] { true }, null, null);
            // Enabled after the browser opens, with no check that the runtime was really
            // installed.
            btn_system_download.Enabled = true;
        }

        private void lbl_result_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void PictureBox1_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void Label2_Click(System.Object sender, System.EventArgs e)
        {
        }

        //助成金システムセットアップファイルダウンロード部分
        private void btn_system_download_Click(System.Object sender, System.EventArgs e)
        {

            //SaveFileDialogクラスのインスタンスを作成
            SaveFileDialog sf = new SaveFileDialog();

            //はじめのファイル名を指定する
            sf.FileName = strDownLoadFileName;

            //フィルタの指定
            sf.Filter = "セットアップファイル(*.exe)|*.exe|すべてのファイル(*.*)|*.*";

            //フィルタの何番目を初期選択するか
            sf.FilterIndex = 1;

            //タイトルを指定する
            sf.Title = "保存先を指定してください";

            //ダイアログを閉じる前に現在のディレクトリを復元するか
            sf.RestoreDirectory = true;

            //同じファイルが存在していたら上書きを促す
            sf.OverwritePrompt = true;

            //存在しないパスが指定されたらエラーを表示
            sf.CheckPathExists = true;

            //ダイアログを表示
            if (sf.ShowDialog() == DialogResult.OK)
            {

                try
                {
                    // Arguments in order: source, destination, empty user name and password, show
                    // the progress UI, a connection timeout of 100000 ms (100 s), and overwrite an
                    // existing file. Because the UI is shown, the user can cancel, which raises
                    // OperationCanceledException.
                    My.MyProject.Computer.Network.DownloadFile(strMelsatoURL, sf.FileName, "", "", true, 100000, true);
                }
                catch (OperationCanceledException)
                {
                    //ダウンロードがキャンセルされたらインストールしない
                    return;
                }
                catch (WebException ex)
                {
                    // The exception message is added after a line break so the user sees why the
                    // download failed. The method then returns, so no install prompt appears.
                    MessageBox.Show("ダウンロードに失敗しました。" + Environment.NewLine + ex.Message, "ダウンロードエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                // Reached only after a download that completed. Button1 (Yes) is the default, so
                // pressing Enter starts the installer.
                if (MessageBox.Show("インストールを実行しますか？", "インストール確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    //セットアップファイルの実行
                    Process.Start(sf.FileName);
                }

            }

        }

        private void lbl_runtime_result_Click(System.Object sender, System.EventArgs e)
        {

        }

        //終了ボタン
        private void btn_close_Click(System.Object sender, System.EventArgs e)
        {
            // Closing the main form ends the application's message loop.
            Close();

        }

        private void Label1_Click_1(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// DebuggerNonUserCode keeps the debugger from stepping into this method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Disposes the container only during explicit disposal. InitializeComponent never
                // assigns components, so in the shown code this branch is skipped.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds every control, sets its layout and text, and adds it to Controls. Each assignment
        /// to a control property goes through its setter, so the Click handlers are attached here
        /// too.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            btn_実行 = new Button();
            btn_ダウンロード = new Button();
            Label2 = new Label();
            Label3 = new Label();
            lbl_system_exp_2 = new Label();
            lbl_filename = new Label();
            lbl_file = new Label();
            PictureBox1 = new PictureBox();
            Label1 = new Label();
            lbl_runtime_result = new Label();
            Label4 = new Label();
            lbl_system_exp = new Label();
            btn_system_download = new Button();
            Label5 = new Label();
            Label6 = new Label();
            btn_close = new Button();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            //
            // btn_実行
            //
            btn_実行.Font = new Font("メイリオ", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            btn_実行.ForeColor = SystemColors.HotTrack;
            btn_実行.Location = new Point(284, 80);
            btn_実行.Margin = new Padding(7, 8, 7, 8);
            btn_実行.Name = "btn_実行";
            btn_実行.Size = new Size(200, 40);
            btn_実行.TabIndex = 0;
            btn_実行.Text = "チェック開始";
            btn_実行.UseVisualStyleBackColor = true;
            //
            // btn_ダウンロード
            //
            btn_ダウンロード.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            btn_ダウンロード.Location = new Point(284, 283);
            btn_ダウンロード.Margin = new Padding(7, 8, 7, 8);
            btn_ダウンロード.Name = "btn_ダウンロード";
            btn_ダウンロード.Size = new Size(200, 40);
            btn_ダウンロード.TabIndex = 1;
            btn_ダウンロード.Text = "ランタイムダウンロード";
            btn_ダウンロード.UseVisualStyleBackColor = true;
            //
            // Label2
            //
            Label2.AutoSize = true;
            Label2.Font = new Font("メイリオ", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            Label2.Location = new Point(16, 17);
            Label2.Margin = new Padding(7, 0, 7, 0);
            Label2.Name = "Label2";
            Label2.Size = new Size(445, 23);
            Label2.TabIndex = 4;
            Label2.Text = "助成金手続き管理システムに必要なファイルをチェックします。";
            //
            // Label3
            //
            Label3.AutoSize = true;
            Label3.Font = new Font("メイリオ", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            Label3.Location = new Point(16, 40);
            Label3.Margin = new Padding(7, 0, 7, 0);
            Label3.Name = "Label3";
            Label3.Size = new Size(595, 23);
            Label3.TabIndex = 5;
            Label3.Text = "「チェック開始」ボタンをクリックして必要なファイルをダウンロードしてください。";
            //
            // lbl_system_exp_2
            //
            lbl_system_exp_2.AutoSize = true;
            lbl_system_exp_2.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lbl_system_exp_2.Location = new Point(25, 402);
            lbl_system_exp_2.Margin = new Padding(7, 0, 7, 0);
            lbl_system_exp_2.Name = "lbl_system_exp_2";
            lbl_system_exp_2.Size = new Size(252, 20);
            lbl_system_exp_2.TabIndex = 6;
            lbl_system_exp_2.Text = "「setup_32.exe」を起動してください。";
            //
            // lbl_filename
            //
            lbl_filename.AutoSize = true;
            lbl_filename.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lbl_filename.ForeColor = Color.RoyalBlue;
            lbl_filename.Location = new Point(123, 237);
            lbl_filename.Margin = new Padding(7, 0, 7, 0);
            lbl_filename.Name = "lbl_filename";
            lbl_filename.Size = new Size(267, 20);
            lbl_filename.TabIndex = 10;
            lbl_filename.Text = "accessruntime_xxxx-xxxx_x86_ja-jp.exe";
            //
            // lbl_file
            //
            lbl_file.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lbl_file.Location = new Point(31, 238);
            lbl_file.Margin = new Padding(7, 0, 7, 0);
            lbl_file.Name = "lbl_file";
            lbl_file.Size = new Size(800, 23);
            lbl_file.TabIndex = 9;
            lbl_file.Text = "ファイル名：";
            //
            // PictureBox1
            //
            PictureBox1.Image = (Image)resources.GetObject("PictureBox1.Image");
            PictureBox1.InitialImage = (Image)resources.GetObject("PictureBox1.InitialImage");
            PictureBox1.Location = new Point(654, 2);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new Size(168, 79);
            PictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            PictureBox1.TabIndex = 11;
            PictureBox1.TabStop = false;
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.Font = new Font("メイリオ", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Label1.Location = new Point(23, 173);
            Label1.Margin = new Padding(7, 0, 7, 0);
            Label1.Name = "Label1";
            Label1.Size = new Size(297, 28);
            Label1.TabIndex = 12;
            Label1.Text = "①無料ランタイムのインストール";
            //
            // lbl_runtime_result
            //
            lbl_runtime_result.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lbl_runtime_result.Location = new Point(25, 213);
            lbl_runtime_result.Margin = new Padding(7, 0, 7, 0);
            lbl_runtime_result.Name = "lbl_runtime_result";
            lbl_runtime_result.Size = new Size(825, 23);
            lbl_runtime_result.TabIndex = 13;
            lbl_runtime_result.Text = "「ダウンロードページ」ボタンをクリックし、Access2010の32ビット版のランタイムをダウンロードしてください。";
            //
            // Label4
            //
            Label4.AutoSize = true;
            Label4.Font = new Font("メイリオ", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Label4.Location = new Point(23, 348);
            Label4.Margin = new Padding(7, 0, 7, 0);
            Label4.Name = "Label4";
            Label4.Size = new Size(392, 28);
            Label4.TabIndex = 14;
            Label4.Text = "②助成金手続き管理システムのインストール";
            //
            // lbl_system_exp
            //
            lbl_system_exp.AutoSize = true;
            lbl_system_exp.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lbl_system_exp.Location = new Point(25, 379);
            lbl_system_exp.Margin = new Padding(7, 0, 7, 0);
            lbl_system_exp.Name = "lbl_system_exp";
            lbl_system_exp.Size = new Size(581, 20);
            lbl_system_exp.TabIndex = 15;
            lbl_system_exp.Text = "「システムダウンロード」ボタンをクリックし、助成金手続き管理システムをダウンロードして、";
            //
            // btn_system_download
            //
            btn_system_download.Font = new Font("メイリオ", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            btn_system_download.Location = new Point(284, 468);
            btn_system_download.Margin = new Padding(7, 8, 7, 8);
            btn_system_download.Name = "btn_system_download";
            btn_system_download.Size = new Size(200, 40);
            btn_system_download.TabIndex = 16;
            btn_system_download.Text = "システムダウンロード";
            btn_system_download.UseVisualStyleBackColor = true;
            //
            // Label5
            //
            Label5.BorderStyle = BorderStyle.Fixed3D;
            Label5.Location = new Point(22, 143);
            Label5.Name = "Label5";
            Label5.Size = new Size(800, 2);
            Label5.TabIndex = 17;
            //
            // Label6
            //
            Label6.BorderStyle = BorderStyle.FixedSingle;
            Label6.Location = new Point(39, 335);
            Label6.Name = "Label6";
            Label6.Size = new Size(750, 1);
            Label6.TabIndex = 18;
            //
            // btn_close
            //
            btn_close.Font = new Font("メイリオ", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            btn_close.ForeColor = Color.Red;
            btn_close.Location = new Point(733, 468);
            btn_close.Margin = new Padding(7, 8, 7, 8);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(89, 40);
            btn_close.TabIndex = 19;
            btn_close.Text = "終了";
            btn_close.UseVisualStyleBackColor = true;
            //
            // Main
            //
            AutoScaleDimensions = new SizeF(13F, 31F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(853, 541);
            Controls.Add(btn_close);
            Controls.Add(Label6);
            Controls.Add(Label5);
            Controls.Add(btn_system_download);
            Controls.Add(lbl_system_exp);
            Controls.Add(Label4);
            Controls.Add(lbl_runtime_result);
            Controls.Add(Label1);
            Controls.Add(PictureBox1);
            Controls.Add(lbl_filename);
            Controls.Add(lbl_file);
            Controls.Add(lbl_system_exp_2);
            Controls.Add(Label3);
            Controls.Add(Label2);
            Controls.Add(btn_ダウンロード);
            Controls.Add(btn_実行);
            Font = new Font("メイリオ", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            Margin = new Padding(7, 8, 7, 8);
            Name = "Main";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "ランタイムチェック";
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The handler is created as a local so that the unsubscribe and subscribe use the same
        /// delegate target.
        /// </summary>
        internal virtual Button btn_実行
        {
            get { return _btn_実行; }
            set
            {
                EventHandler handler = btn_実行_Click;
                // Detaches from the old button first, so a replaced control no longer raises
                // btn_実行_Click.
                if (_btn_実行 != null)
                {
                    _btn_実行.Click -= handler;
                }
                // Assigning null detaches the handler and leaves no subscription.
                _btn_実行 = value;
                if (_btn_実行 != null)
                {
                    _btn_実行.Click += handler;
                }
            }
        }

        internal virtual Button btn_ダウンロード
        {
            get { return _btn_ダウンロード; }
            set
            {
                EventHandler handler = btn_ダウンロード_Click;
                if (_btn_ダウンロード != null)
                {
                    _btn_ダウンロード.Click -= handler;
                }
                _btn_ダウンロード = value;
                if (_btn_ダウンロード != null)
                {
                    _btn_ダウンロード.Click += handler;
                }
            }
        }

        internal virtual Label Label2
        {
            get { return _Label2; }
            set
            {
                EventHandler handler = Label2_Click;
                if (_Label2 != null)
                {
                    _Label2.Click -= handler;
                }
                _Label2 = value;
                if (_Label2 != null)
                {
                    _Label2.Click += handler;
                }
            }
        }

        /// <summary>
        /// Auto-properties are used for controls with no Click handler, so assignment wires no
        /// events.
        /// </summary>
        internal virtual Label Label3 { get; set; }

        internal virtual Label lbl_system_exp_2
        {
            get { return _lbl_system_exp_2; }
            set
            {
                // This label is wired to lbl_result_Click, which has an empty body, so clicking it
                // does nothing.
                EventHandler handler = lbl_result_Click;
                if (_lbl_system_exp_2 != null)
                {
                    _lbl_system_exp_2.Click -= handler;
                }
                _lbl_system_exp_2 = value;
                if (_lbl_system_exp_2 != null)
                {
                    _lbl_system_exp_2.Click += handler;
                }
            }
        }

        internal virtual Label lbl_filename { get; set; }

        internal virtual PictureBox PictureBox1
        {
            get { return _PictureBox1; }
            set
            {
                EventHandler handler = PictureBox1_Click;
                if (_PictureBox1 != null)
                {
                    _PictureBox1.Click -= handler;
                }
                _PictureBox1 = value;
                if (_PictureBox1 != null)
                {
                    _PictureBox1.Click += handler;
                }
            }
        }

        internal virtual Label Label1
        {
            get { return _Label1; }
            set
            {
                EventHandler handler = Label1_Click_1;
                if (_Label1 != null)
                {
                    _Label1.Click -= handler;
                }
                _Label1 = value;
                if (_Label1 != null)
                {
                    _Label1.Click += handler;
                }
            }
        }

        internal virtual Label lbl_runtime_result
        {
            get { return _lbl_runtime_result; }
            set
            {
                EventHandler handler = lbl_runtime_result_Click;
                if (_lbl_runtime_result != null)
                {
                    _lbl_runtime_result.Click -= handler;
                }
                _lbl_runtime_result = value;
                if (_lbl_runtime_result != null)
                {
                    _lbl_runtime_result.Click += handler;
                }
            }
        }

        internal virtual Label Label4 { get; set; }

        internal virtual Label lbl_system_exp { get; set; }

        internal virtual Label lbl_file { get; set; }

        /// <summary>
        /// Wires btn_system_download_Click. That handler depends on strDownLoadFileName and
        /// strMelsatoURL, which btn_実行_Click sets before this button is made visible.
        /// </summary>
        internal virtual Button btn_system_download
        {
            get { return _btn_system_download; }
            set
            {
                EventHandler handler = btn_system_download_Click;
                if (_btn_system_download != null)
                {
                    _btn_system_download.Click -= handler;
                }
                _btn_system_download = value;
                if (_btn_system_download != null)
                {
                    _btn_system_download.Click += handler;
                }
            }
        }

        internal virtual Label Label5 { get; set; }

        internal virtual Label Label6 { get; set; }

        /// <summary>
        /// Wires btn_close_Click, which closes the form.
        /// </summary>
        internal virtual Button btn_close
        {
            get { return _btn_close; }
            set
            {
                EventHandler handler = btn_close_Click;
                if (_btn_close != null)
                {
                    _btn_close.Click -= handler;
                }
                _btn_close = value;
                if (_btn_close != null)
                {
                    _btn_close.Click += handler;
                }
            }
        }
    }
}
