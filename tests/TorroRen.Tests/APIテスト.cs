/*
 * Checks URL joining and the API key helpers: the stored key decrypts, re-encrypts to the same
 * resource text, and text encrypted with a fresh key comes back unchanged.
 */
using System;
using TorroRen;
using TorroRen.Properties;
using Xunit;

namespace TorroRen.Tests
{
	public class APIテスト
	{
		[Fact]
		public void 接続先URLはプレフィクスとパスの間の斜線を一つにする()
		{
			var プレフィクス = 実行環境情報.設定取得("FGServer");
			Assert.EndsWith("/", プレフィクス);
			// With or without a leading slash, the path is joined with exactly one slash; a null
			// path gives the bare prefix.
			Assert.Equal(プレフィクス + "accounting/init", FintechGardenAPI.接続先URL("/accounting/init"));
			Assert.Equal(プレフィクス + "accounting/init", FintechGardenAPI.接続先URL("accounting/init"));
			Assert.Equal(プレフィクス, FintechGardenAPI.接続先URL(null));
			Assert.Equal(実行環境情報.設定取得("RGServer") + "pages/manual.html", RoseGardenAPI.接続先URL("/pages/manual.html"));
			Assert.True(FintechGardenAPI.Is模擬サーバー());
		}

		[Fact]
		public void リソースのAPIキーは暗号化鍵で復号できる()
		{
			var APIキー = APIKey.ApiAuthKey;
			Assert.False(string.IsNullOrEmpty(APIキー));
			Assert.NotEqual(Resources.ApiKey, APIキー);
			// Getting Resources.ApiKey back shows that EncryptApiKey gives the same output for the
			// same key.
			Assert.Equal(Resources.ApiKey, APIKey.EncryptApiKey(APIキー, Resources.EncryptionKey));
		}

		[Fact]
		public void 新しい鍵で暗号化したキーは同じ鍵で元に戻る()
		{
			var 鍵 = APIKey.CreateNewEncryptionKey();
			var 暗号 = APIKey.EncryptApiKey("test-api-key-0123", 鍵);
			Assert.NotEqual("test-api-key-0123", 暗号);
			Assert.Equal("test-api-key-0123", APIKey.DecryptApiKey(暗号, 鍵));
			// A key string too short to unpack fails with IndexOutOfRangeException.
			Assert.Throws<IndexOutOfRangeException>(() => APIKey.UnpackEncryptionKey("AAAA"));
		}
	}
}
