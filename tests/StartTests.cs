/*
 * Checks that GenerateReferal returns a shop registration link carrying regno, per and catid
 * unchanged, in query order.
 */
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class StartTests
    {
        [Fact]
        public void GenerateReferalAnswersTheShopLink()
        {
            Assert.Equal("https://bratebex.example/CreateShop.aspx?regno=5&per=10&catid=3",
                (string)Service.Result(Service.Get("GenerateReferal?regno=5&per=10&catid=3")));
        }
    }
}
