using Xunit;

// フォームを並列で動かすとMonoのWindows Formsが落ちるため、並列実行を止める
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApp1.Tests
{
    public class MainTests
    {
        [Fact]
        public void 起動時は結果とダウンロード部分が非表示で終了で閉じる()
        {
            using (var form = new Main())
            {
                form.Show();
                Assert.False(form.lbl_runtime_result.Visible);
                Assert.False(form.lbl_file.Visible);
                Assert.False(form.lbl_filename.Visible);
                Assert.False(form.btn_ダウンロード.Visible);
                Assert.False(form.lbl_system_exp.Visible);
                Assert.False(form.lbl_system_exp_2.Visible);
                Assert.False(form.btn_sysytem_download.Visible);
                Assert.True(form.Visible);

                form.btn_close.PerformClick();
                Assert.False(form.Visible);
                Assert.True(form.IsDisposed);
            }
        }
    }
}
