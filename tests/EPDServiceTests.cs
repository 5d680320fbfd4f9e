/*
 * Runs each job through EPDClient.Instance.Service against the stand-in service from stubs/,
 * hosted here on the addresses in App.config. Each test uses its own channel where state matters.
 */
using EPInterface.Data;
using EPInterface.Datas;
using EPInterface.Stubs;
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EPInterface.Tests
{
    public class HostFixture : IDisposable
    {
        public readonly EPDService Service = new EPDService();
        private readonly ServiceHost host;

        public HostFixture()
        {
            this.host = new ServiceHost(this.Service);
            this.host.Open();
        }

        /// <summary>
        /// LocalTests expects no service to be listening. Because test parallelization is turned
        /// off for the assembly, that class never runs while this host is open.
        /// </summary>
        public void Dispose()
        {
            this.host.Close();
        }
    }

    public class EPDServiceTests : IClassFixture<HostFixture>
    {
        private readonly HostFixture fixture;
        /// <summary>
        /// xUnit makes a new class instance for each test, but the field always reads the same
        /// singleton proxy, as the first test checks.
        /// </summary>
        private readonly IEPDService service = EPDClient.Instance.Service;

        public EPDServiceTests(HostFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// UseSynchronizationContext = false stops WCF from dispatching callbacks onto a context
        /// captured when the channel was made. The test thread that could own such a context is
        /// blocked in TryTake while it waits.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false)]
        private class Callback : IEPDCallback
        {
            /// <summary>
            /// BlockingCollection keeps messages in the order they arrive and lets the test wait
            /// for each one with a timeout.
            /// </summary>
            public readonly BlockingCollection<string> Received = new BlockingCollection<string>();

            public void OnNotify(int channel, EPDEventType type, string message)
            {
                this.Received.Add(string.Format("Notify {0} {1} {2}", channel, type, message));
            }

            public void OnTrigger(int channel, string name, long ticket)
            {
                // The ticket is left out of the message so the expected text does not depend on
                // the channel's ticket counter.
                this.Received.Add(string.Format("Trigger {0} {1}", channel, name));
            }
        }

        [Fact]
        public void HeartbeatAnswersThroughOneSharedClient()
        {
            Assert.Same(this.service, EPDClient.Instance.Service);
            Assert.Equal(8, this.service.Heartbeat(7));
        }

        [Fact]
        public void OnlineAndOfflineSetIsOnline()
        {
            this.service.Online();
            Assert.True(this.service.IsOnline());
            this.service.Offline();
            Assert.False(this.service.IsOnline());
        }

        [Fact]
        public void OptionIsReadBackByName()
        {
            this.service.SetOption("Mode", "Auto");
            Assert.Equal("Auto", this.service.GetOption("Mode"));
        }

        [Fact]
        public void ModelIsReadBackPerChannel()
        {
            this.service.SetModel(1, "Step", "ModelB");
            // Tuple equality compares item by item, so a freshly made tuple matches the
            // deserialized reply.
            Assert.Equal(Tuple.Create("Step", "ModelB"), this.service.QueryModel(1));
        }

        /// <summary>
        /// Channel 0 is used here and in DataTicketMovesOnEachQuery. Of the two, only this test
        /// calls Stop on it.
        /// </summary>
        [Fact]
        public void StartPauseResumeStopMoveTheChannelState()
        {
            this.service.Start(0, 0, "Step1", "ModelA");
            Assert.Equal(EPDState.Running, this.service.QueryState(0));
            Assert.True(this.service.QueryRecordState(0));
            this.service.Pause(0);
            Assert.Equal(EPDState.Pause, this.service.QueryState(0));
            // QueryRecordState is true only while the state is Running, so it turns false after
            // Pause.
            Assert.False(this.service.QueryRecordState(0));
            this.service.Resume(0);
            Assert.Equal(EPDState.Running, this.service.QueryState(0));
            this.service.Stop(0);
            Assert.Equal(EPDState.Idle, this.service.QueryState(0));
            // Exactly one step time is recorded, because this test makes the only Stop call on
            // channel 0.
            Assert.Single(this.service.QueryStepTime(0));
        }

        [Fact]
        public void StartByConfigSendsAllColumnsAndListsTheConfig()
        {
            EPDConfig config = new EPDConfig { nParameterCount = 3, cLogic = "A&B" };
            for (int i = 0; i < 3; i++)
            {
                // Enum arithmetic gives three distinct algorithm values. Writing into
                // nWaveLength[7] checks that a single element deep inside each column array
                // survives the trip.
                config.Columns[i].algorithmType = AlgorithmType.ALG_PEAK + i;
                config.Columns[i].nWaveLength[7] = (ushort)(400 + i);
            }
            this.service.StartByConfig(2, 1, "Cfg", config);
            // Reading the config from the hosted instance, rather than through a query, shows what
            // was actually deserialized on the server.
            EPDConfig received = this.fixture.Service.Configs["Cfg"];
            Assert.Equal("A&B", received.cLogic);
            Assert.Equal(3, received.Columns.Length);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(AlgorithmType.ALG_PEAK + i, received.Columns[i].algorithmType);
                Assert.Equal(400 + i, received.Columns[i].nWaveLength[7]);
            }
            Assert.Contains("Cfg", this.service.QueryConfigList());
            // Stop leaves channel 2 Idle again before the callback test starts its own job there.
            this.service.Stop(2);
        }

        [Fact]
        public void RecipeTimeRunsFromStartUntilStop()
        {
            this.service.RecipeStart(1, "Recipe");
            Thread.Sleep(50);
            this.service.RecipeStop(1);
            long time = this.service.QueryRecipeTime(1);
            // The lower bound follows from the 50 ms sleep between start and stop. The upper bound
            // is generous to allow for slow runs.
            Assert.InRange(time, 50, 5000);
            Thread.Sleep(20);
            // Once RecipeStop has stored an end time, the recipe time is measured to that end and
            // not to the current time, so a later query returns the same value.
            Assert.Equal(time, this.service.QueryRecipeTime(1));
        }

        [Fact]
        public void ChannelsComeFromTheServiceSettings()
        {
            // These values come from the "Channels" setting of the test configuration, which must
            // be CH1,CH2,CH3.
            Assert.Equal(3, this.service.QueryChannels());
            Assert.Equal(new[] { "CH1", "CH2", "CH3" }, this.service.QueryChannelNames());
            Assert.Equal("CH2", this.service.QueryChannelName(1));
        }

        [Fact]
        public void WaveHasOneValuePerPixel()
        {
            Assert.Equal(1024, this.service.QueryWave(0).Length);
        }

        [Fact]
        public void DataTicketMovesOnEachQuery()
        {
            CRawDataItem first = this.service.QueryData(0);
            CRawDataItem second = this.service.QueryData(0);
            Assert.Equal(1024, second.RawData.Length);
            // Each QueryData call increments the channel's ticket, so the second ticket must be
            // strictly larger.
            Assert.True(second.Ticket > first.Ticket);
        }

        [Fact]
        public void RegisteredCallerGetsNotifyAndTriggerUntilUnRegister()
        {
            Callback callback = new Callback();
            DuplexChannelFactory<IEPDCallbackService> factory =
                new DuplexChannelFactory<IEPDCallbackService>(new InstanceContext(callback), "Client_IEPDCallbackService");
            IEPDCallbackService channel = factory.CreateChannel();
            Guid id = Guid.NewGuid();
            Assert.True(channel.Register(id));
            this.service.Start(2, 0, "Etch", "ModelC");
            this.service.Stop(2);
            string message;
            // Start sends one Notify. Stop then sends a Notify followed by a Trigger in the same
            // pass, which gives this fixed order. Each message is awaited for up to 5 s.
            foreach (string expected in new[] { "Notify 2 Start Etch", "Notify 2 Stop Etch", "Trigger 2 Etch" })
            {
                Assert.True(callback.Received.TryTake(out message, 5000));
                Assert.Equal(expected, message);
            }
            channel.UnRegister(id);
            // The pause gives the UnRegister time to take effect before the next job is sent.
            Thread.Sleep(200);
            this.service.Start(2, 0, "Etch", "ModelC");
            this.service.Stop(2);
            // After unregistering, no message may arrive within 300 ms, even though Start and Stop
            // ran again.
            Assert.False(callback.Received.TryTake(out message, 300));
            factory.Close();
        }
    }
}
