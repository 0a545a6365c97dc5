using System.Data;
using Xunit;

namespace LANRETO.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartUpCreatesDatabaseFromSchemaAndLoadsData()
        {
            // 夹具已在全新的程序目录中执行过 FormStart 的启动工作
            Assert.NotNull(Global.queuePool);
            Assert.Equal(0, Global.downloadTable.Rows.Count);
            Assert.True(Global.nativeBookTable.Columns.Contains("nativecid"));
            Assert.True(Global.collectTable.Columns.Contains("typeid"));
            Assert.Equal(3, Utils.StrToInt(SQLiteDBHelper.ExecuteScalar("select count(*) from booklocalcatalog")));
            Assert.Equal("800000000", Global.configModel.serviceQQ);
            Assert.Equal(0, Global.configModel.proxy_use_type);
        }
    }
}
