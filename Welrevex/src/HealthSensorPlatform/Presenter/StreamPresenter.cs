/*
 * Turns streamed MAX30001 packets into chart data for an ECG view. The three-argument constructor
 * attaches handlers to the view's start/stop event and to the RPC client's data event. While
 * streaming is on, packets are routed by report ID to the lead-off indicators, the R-to-R display,
 * or the ECG, BioZ and pace handlers. State carries across packets: the latest pace packet times
 * the pace edges in later ECG samples, and the latest R-to-R value marks the next ECG packet. Raw
 * words are scaled with the view's chart info.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using HealthSensorPlatform.CustomControls;
using HealthSensorPlatform.Model;
using HealthSensorPlatform.View;
using RPCSupport;
using Welrevex.Utility;
using RPCSupport.Streaming;

namespace HealthSensorPlatform.Presenter
{
    public class StreamPresenter
    {

        /// <summary>
        /// NoData fills R-to-R overlay slots that carry no marker; NoRToR means no interval is
        /// waiting to be drawn.
        /// </summary>
        private const double NoData = -5000;
        private const int NoRToR = -1;
        // Device
        private RPCClient rpcClient;
        private EcgView ecgView;
        private IFormView formView;
        private PaceData paceData;

        private bool start;
        /// <summary>
        /// Holds the latest R-to-R value until the next ECG packet marks it and resets it to
        /// NoRToR.
        /// </summary>
        private int rToRRaw = NoRToR;


        public StreamPresenter()
        {
        }

        public StreamPresenter(EcgView ecgView)
        {
            this.ecgView = ecgView;
        }

        public StreamPresenter(RPCClient rpcClient, EcgView ecgView, IFormView formView)
        {            
            this.rpcClient = rpcClient;
            this.ecgView = ecgView;            
            this.formView = formView;

            // Handlers are attached only by this constructor; the other two leave the presenter
            // unsubscribed.
            ecgView.StreamingStartStop += OnStreamingStartStop;
            rpcClient.streaming.PartialArrayIntAvailable += OnStreamData;
        }        

        private void OnStreamingStartStop(object sender, StreamingStartStopEventArgs e)
        {
            this.start = e.state;
            // Registers are written only when streaming stops on a connected device; starting
            // writes nothing.
            if((ecgView.Connected && !start))
            {                
                rpcClient.MAX30001.WriteReg(0x02, 3);
                rpcClient.MAX30001.WriteReg(0x03, 3);
            }
           
            // All four log menu items are disabled on both start and stop.
            formView.EcgLogFileItem(false);
            formView.BioZLogFileItem(false);
            formView.RtoRLogFileItem(false);
            formView.PaceLogFileItem(false);
        }        

        private void OnStreamData(object sender, PartialArrayIntAvailableEventArgs e)
        {
            // Empty arrays are skipped, since the lead-off and R-to-R branches read element 0.
            if (start && e.array1.Length > 0)
            {
                switch (e.reportID)
                {
                    case PartialArrayIntAvailableEventArgs.PACKET_MAX30001_LEADOFF_DC:
                        ecgView.SetDCLeadOff(e.array1[0]);
                        break;
                    case PartialArrayIntAvailableEventArgs.PACKET_MAX30001_LEADOFF_AC:
                        ecgView.SetACLeadOff(e.array1[0]);
                        break;
                }

                switch(e.reportID)
                {
                    case PartialArrayIntAvailableEventArgs.PACKET_MAX30001_ECG:
                        ProcessEcg(e.array1);
                        break;
                    case PartialArrayIntAvailableEventArgs.PACKET_MAX30001_RTOR:
                        rToRRaw = e.array1[0];
                        ecgView.DisplayRToR(e.array1[0]);
                        break;
                    case PartialArrayIntAvailableEventArgs.PACKET_MAX30001_BIOZ:
                        ProcessBioZ(e.array1);
                        break;
                    case PartialArrayIntAvailableEventArgs.PACKET_MAX30001_PACE:
                        ProcessPace(e.array1);
                        break;
                    default:
                        break;
                }
            }
        }

        private void ProcessBioZ(int[] rawData)
        {            
            BioZFifo[] convData = ConvertBioZ(rawData);
            double[] conv = new double[convData.Length];

            for(int i = 0; i < convData.Length; i++)
            {
                conv[i] = convData[i].Data;
            }

            ecgView.DisplayBioZ(conv);
        }

        public BioZFifo[] ConvertBioZ(int[] data)
        {
            BioZFifo[] convData = new BioZFifo[data.Length];

            EcgView.ChartInfo bioZInfo = ecgView.BioZInfo;

            for (int i = 0; i < data.Length; i++)
            {
                // After shifting, a value above Threshold has Offset subtracted, reading the field
                // as signed: with Threshold 262143 and Offset 524288, 524287 becomes -1.
                int datum = data[i] >> bioZInfo.Shift;
                if (datum > bioZInfo.Threshold) { datum -= bioZInfo.Offset; }
                // A CurrentGenerator of 0 is treated as 1. For example, datum 524 with Gain 10 and
                // CurrentGenerator 8 gives 524 × (1000000 / 524288) / 80 ≈ 12.5.
                convData[i].Data = datum * (1000000.0 / Math.Pow(2, 19)) / ((double)bioZInfo.Gain * ((bioZInfo.CurrentGenerator == 0) ? 1 : bioZInfo.CurrentGenerator));
                convData[i].BTag = data[i] & 0x07;
            }

            return convData;
        }

        public double[] ProcessEcg(int[] rawData)
        {
            EcgFifo[] convData;
            double[] conv = new double[rawData.Length];
            double[] rToRData = null;
            var pacePoints = new System.Collections.Generic.List<EcgView.PacePoint>();

            convData = ConvertEcg(rawData);

            for (int i = 0; i < convData.Length; i++)
            {
                conv[i] = convData[i].Data;

                // Tag 7 carries no pace event. Other tags need a pace packet already received and
                // select one of its register groups.
                if(convData[i].PTag != 7 && paceData != null)
                {
                    Model.PaceData.PaceRegister regPace = paceData.PaceGroup(convData[i].PTag);
                    Model.PaceData.PaceEdge paceDatum;
                    int j = 0;

                    // Reads edges until one is flagged Last, stopping after six even if none is.
                    do
                    {
                        paceDatum = regPace.Edge[j];
                        // Edge time becomes a fractional sample position added to i. For example,
                        // Data 512 at 128 samples/s with a 32768 Hz clock adds 1.0.
                        pacePoints.Add(new EcgView.PacePoint(i + paceDatum.Data * ecgView.SampleRateEcg / (2.0 * ecgView.MasterClockFrequency), paceDatum.Polarity));
                        j++;
                    } while (paceDatum.Last == false && j < 6);
                }
            }

            if(ecgView.EnableRToR)
            {
                rToRData = new double[rawData.Length];

                for(int i = 0; i < rToRData.Length; i++)
                {
                    rToRData[i] = NoData;
                }

                // A pending positive interval marks the first sample at its ECG value and is then
                // cleared, so it marks one packet only; 0 and NoRToR mark nothing.
                if(rToRRaw > 0)
                {
                    rToRData[0] = conv[0];
                    rToRRaw = NoRToR;
                }
            }

            ecgView.DisplayEcg(conv, pacePoints.ToArray(), rToRData);
            return conv;
        }

        public EcgFifo[] ConvertEcg(int[] data)
        {            
            EcgFifo[] convData = new EcgFifo[data.Length];

            EcgView.ChartInfo ecgInfo = ecgView.EcgInfo;

            for (int i = 0; i < data.Length; i++)
            {
                int datum = data[i] >> ecgInfo.Shift;
                if (datum > ecgInfo.Threshold) { datum -= ecgInfo.Offset; }
                // Each count is 1000 / 2^17 divided by Gain. For example, datum 13107 with Gain 20
                // gives about 100 / 20 = 5.0.
                convData[i].Data = datum * (1000.0 / Math.Pow(2, 17)) / ecgInfo.Gain;
                // PTag is bits 0-2 and ETag is bits 3-5 of the unshifted word; ProcessEcg uses
                // PTag to find pace edges.
                convData[i].PTag = data[i] & 0x07;
                convData[i].ETag = (data[i] >> 3) & 0x07;
            }

            return convData;
        }

        public PaceData ProcessPace(int[] data)
        {
            // Replaces earlier pace data; ECG packets that follow look up their pace tags in this
            // one.
            paceData = new PaceData(data);
            return paceData;
        }
    }
}
