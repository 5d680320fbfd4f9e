/*
 * Runs without a service: every call of the client falls back to its default and logs one line,
 * the recipe service is a contract a channel can be made for, and the packed raw-data layout keeps
 * its native size.
 */
using EPInterface.Data;
using System;
using System.IO;
using System.ServiceModel;
using Xunit;

namespace EPInterface.Tests
{
    /// <summary>
    /// No host is opened here, so every call of the shared client fails to reach a service.
    /// </summary>
    public class LocalTests
    {
        [Fact]
        public void UnreachableServiceLogsOneLinePerCallAndReturnsDefaults()
        {
            IEPDService service = EPDClient.Instance.Service;
            // The original error writer is kept so the finally block can restore it even when an
            // assertion fails.
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                service.SetModel(0, "n", "m");
                // A failed call leaves each result at its default: 0, false or null for plain
                // values, and empty for strings and lists.
                Assert.Equal(0, service.Heartbeat(1));
                service.Online();
                service.Offline();
                Assert.False(service.IsOnline());
                service.SetOption("a", "b");
                Assert.Equal(string.Empty, service.GetOption("a"));
                service.RecipeStart(0, "r");
                service.RecipeStop(0);
                service.Start(0, 0, "n", "m");
                service.StartByConfig(0, 0, "n", new Datas.EPDConfig());
                service.Stop(0);
                service.Pause(0);
                service.Resume(0);
                Assert.Equal(0, service.QueryChannels());
                Assert.Empty(service.QueryChannelNames());
                Assert.Equal("", service.QueryChannelName(0));
                Assert.Null(service.QueryModel(0));
                Assert.Null(service.QueryWave(0));
                Assert.Null(service.QueryData(0));
                Assert.Equal(EPDState.UnSampling, service.QueryState(0));
                Assert.False(service.QueryRecordState(0));
                Assert.Equal(0, service.QueryRecipeTime(0));
                Assert.Empty(service.QueryStepTime(0));
                Assert.Empty(service.QueryConfigList());
            }
            finally
            {
                Console.SetError(error);
            }
            string[] lines = log.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // One log line is expected per call, and the block makes 25 calls. Each line starts
            // with the service name and a colon.
            Assert.Equal(25, lines.Length);
            Assert.All(lines, line => Assert.StartsWith("EPDService: ", line));
        }

        [Fact]
        public void RecipeServiceIsAContractAChannelCanBeMadeFor()
        {
            // Making the factory checks that IRecipeService can be described as a service
            // contract. No channel is opened, so nothing contacts the address.
            new ChannelFactory<IRecipeService>(new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:1/Recipe").Close();
        }

        [Fact]
        public void RawDataItemHasItsPackedSize()
        {
            // The expected size is fixed, so any change to the fields or packing of the raw-data
            // layout shows up here.
            Assert.Equal(2580, RawDataItem.Size);
        }
    }
}
