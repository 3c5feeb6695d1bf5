/*
 * Reads ASCII hex text from a pipeline on a BackgroundWorker, parses it into packets, splits each
 * packet's data into up to three sample arrays by packet type, and raises PartialArrayIntAvailable
 * through ReportProgress. Init must run before Start, because Init creates the worker; Start
 * launches DoWork, and Stop only requests cancellation. DoWork queues the characters it reads into
 * incomingFifo. ProcessIncomingStream turns those characters into Packet objects in packetFifo,
 * and DoWork then dequeues each packet and reports it as a tuple. The progress handler copies the
 * tuple's arrays into the three ArrayLists, raises the event with copies of them, then clears the
 * lists.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using RPCSupport.Pipelines;
using MaximSupport;

namespace RPCSupport.Streaming
{
	public class Streaming 
	{
        /// <summary>
        /// Scratch buffers for a single progress callback. They are filled, copied into the event
        /// and cleared again each time, and Start also clears them.
        /// </summary>
        public ArrayList ArrayListRed = new ArrayList();
        public ArrayList ArrayListIR = new ArrayList();
        public ArrayList ArrayListGreen = new ArrayList();
        private const int STREAM_PACKET_HRMULTI = 0x03; //3
        private BackgroundWorker _streamWorker;
        Pipeline pipeline;
        public int Timestamp;
        /// <summary>
        /// DoWork resets both counters at the start of each run. A CRC mismatch increments the CRC
        /// count, but the packet is still delivered.
        /// </summary>
        public int NumberPacketCrcErrors = 0;
        public int NumberPacketHeaderErrors = 0;

        public event EventHandler<PartialArrayIntAvailableEventArgs> PartialArrayIntAvailable;

        /// <summary>
        /// incomingFifo holds characters not yet parsed and packetFifo holds finished packets;
        /// DoWork and ProcessIncomingStream, the only code here that touches them, both run on the
        /// worker thread.
        /// </summary>
        Queue packetFifo = new Queue(256);
        Queue incomingFifo = new Queue(256);

        /// <summary>
        /// Makes repeated Init calls reuse one worker instead of attaching the handlers again,
        /// which would raise the event twice per report. Later Init calls only replace the
        /// pipeline.
        /// </summary>
        bool handlersInited = false;
        public void Init(Pipeline pipeline)
        {
            this.pipeline = pipeline;
            if (!handlersInited)
            {
                handlersInited = true;
                _streamWorker = new BackgroundWorker();
                _streamWorker.WorkerSupportsCancellation = true;
                _streamWorker.ProgressChanged += new ProgressChangedEventHandler(_streamWorker_ProgressChanged);
                _streamWorker.DoWork += new DoWorkEventHandler(_streamWorker_DoWork);
                _streamWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_streamWorker_RunWorkerCompleted);
                _streamWorker.WorkerReportsProgress = true;
            }
        }

		protected virtual void OnPartialArrayIntAvailable(PartialArrayIntAvailableEventArgs e)
		{
			// Copying the delegate to a local means an unsubscribe between the null check and the
			// call cannot leave a null handler.
			EventHandler<PartialArrayIntAvailableEventArgs> handler = PartialArrayIntAvailable;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// BackgroundWorker.RunWorkerAsync throws if the worker is still busy, so a new Start must
		/// wait until the previous run has ended.
		/// </summary>
		public void Start()
		{
			ArrayListRed.Clear();
			ArrayListIR.Clear();
			ArrayListGreen.Clear();
			_streamWorker.RunWorkerAsync();
		}

		public void Stop()
		{
			// DoWork sees the request only at the top of its loop, so cancellation waits for any
			// blocking pipeline.Read to return.
			_streamWorker.CancelAsync();
		}

		private void _streamWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// The tuple from DoWork holds the id, the timestamp and three arrays; the
			// end-of-stream report passes all three arrays as null.
			Tuple<int, int, int[], int[], int[]> info = (Tuple<int, int, int[], int[], int[]>)e.UserState;
			int[] array1 = info.Item3;
			int[] array2 = info.Item4;
			int[] array3 = info.Item5;

			if (array1 != null)
			{
				for (int i = 0; i < array1.Length; i++)
				{
					ArrayListRed.Add(array1[i]);
				}
			}
			if (array2 != null)
			{
				for (int i = 0; i < array2.Length; i++)
				{
					ArrayListIR.Add(array2[i]);
				}
			}
			if (array3 != null)
			{
				for (int i = 0; i < array3.Length; i++)
				{
					ArrayListGreen.Add(array3[i]);
				}
			}

			// ToArray makes fresh arrays, so subscribers keep their data after the lists are
			// cleared below. A null input gives an empty array, not null.
			OnPartialArrayIntAvailable(new PartialArrayIntAvailableEventArgs()
			{
				reportID = info.Item1,
				timestamp = info.Item2,
				array1 = (int[])ArrayListRed.ToArray(typeof(int)),
				array2 = (int[])ArrayListIR.ToArray(typeof(int)),
				array3 = (int[])ArrayListGreen.ToArray(typeof(int))
			});

			// Clearing the lists makes each event carry the samples of one report only.
			ArrayListRed.Clear();
			ArrayListIR.Clear();
			ArrayListGreen.Clear();
		}

		/// <summary>
		/// One parsed packet. id is the low byte of the header word, rawId is the whole header word
		/// (it is fed to the CRC), and crc is the upper 16 bits of the length word.
		/// </summary>
		private class Packet
		{
			public int id;
			public int rawId;
			public int timestamp;
			public int length;
			public int crc;

			public int[] data;

			internal string ToLogString()
			{
				StringBuilder sb = new StringBuilder();
				// "X2" pads to at least two digits; larger values print in full.
				sb.Append(id.ToString("X2") + " ");
				sb.Append(timestamp.ToString("X2") + " ");
				sb.Append(length.ToString("X2") + " ");
				for (int i = 0; i < length; i++)
				{
					sb.Append(data[i].ToString("X2") + " ");
				}
				return sb.ToString();
			}
		}

        /// <summary>
        /// Which packet field the next decoded token fills.
        /// </summary>
        enum ePacketPhase
        {
            eId,
            eTimestamp,
            eLength,
            eData
        };

        ePacketPhase packetPhase = ePacketPhase.eId;

        /// <summary>
        /// eAssemble collects the characters of a token. eProcess decodes a finished token. eResync
        /// collects tokens and discards them until one is a valid header.
        /// </summary>
        enum ePacketBuildStage
        {
            eAssemble,
            eProcess,
            eResync
        };

        ePacketBuildStage packetBuildStage = ePacketBuildStage.eAssemble;

        StringBuilder packetStringBuild = new StringBuilder();

        /// <summary>
        /// Next free slot in currentPacket.data.
        /// </summary>
        int packetDataIndex = 0;

        Packet currentPacket;

        /// <summary>
        /// Set to true by DoWork on its first read that returns data, and not reset in this class.
        /// </summary>
        bool debugFlag = false;

        /// <summary>
        /// Counts reads that produced at least one packet, not the packets themselves.
        /// </summary>
        int packetCount = 0;

        /// <summary>
        /// The phase, stage, partial token and current packet are all fields, so a token or a
        /// packet split across two pipeline reads is resumed on the next call. A token counts only
        /// once its trailing space has arrived.
        /// </summary>
        private void ProcessIncomingStream(Queue incomingFifo, Queue packetFifo)
        {
            while (incomingFifo.Count != 0)
            {
                if (packetBuildStage == ePacketBuildStage.eAssemble) //assemble packet string
                {
                    char ch = (char)incomingFifo.Dequeue();
                    // A space (0x20) ends the token and is itself dropped.
                    if (ch != 0x20)
                    {
                        packetStringBuild.Append(ch);
                    }
                    else
                    {
                        packetBuildStage = ePacketBuildStage.eProcess;
                    }
                }
                if (packetBuildStage == ePacketBuildStage.eResync)
                {
                    char ch = (char)incomingFifo.Dequeue();
                    if (ch != 0x20)
                    {
                        packetStringBuild.Append(ch);
                    }
                    else
                    {
                        //resync here!
                        int val;
                        // A token that does not parse leaves val at 0, which fails validation, so
                        // garbage is discarded like any other non-header token.
                        Int32.TryParse(packetStringBuild.ToString(),
                            NumberStyles.HexNumber, CultureInfo.CurrentCulture, out val);
                        if (PartialArrayIntAvailableEventArgs.ValidatePacketID(val))
                        {
                            // The string is kept, so the eProcess block below decodes this same
                            // token as the packet id in the same loop pass.
                            packetBuildStage = ePacketBuildStage.eProcess;
                            //proceed with next phase of resync
                            packetPhase = ePacketPhase.eId;
                        }
                        else
                        {
                            //clear the string and wait for another packet to assemble, repeat till we find a packet
                            packetStringBuild.Clear();
                        }
                    }
                }
                // This block comes after the other two so that a token finished in eAssemble or
                // eResync is decoded in the same iteration.
                if (packetBuildStage == ePacketBuildStage.eProcess) //once a whole string is assembled, decode it
                {
                    int intval;
                    // Eight hex digits parse as a two's-complement int, so a word with its top bit
                    // set becomes negative rather than failing to parse. A failed parse gives 0.
                    Int32.TryParse(packetStringBuild.ToString(),
                        NumberStyles.HexNumber, CultureInfo.CurrentCulture, out intval);


                    switch (packetPhase)
                    {
                        case ePacketPhase.eId:
                            currentPacket = new Packet();
                            currentPacket.id = (intval & 0xFF);
                            currentPacket.rawId = intval;
                            // A bad header discards the token, counts an error and switches to
                            // resync, which skips tokens until a valid header appears.
                            if(!PartialArrayIntAvailableEventArgs.ValidatePacketID(intval))
                            {
                                packetBuildStage = ePacketBuildStage.eResync;
                                packetPhase = ePacketPhase.eId;
                                packetStringBuild.Clear();
                                NumberPacketHeaderErrors++;
                            }
                            else
                            {
                                packetPhase = ePacketPhase.eTimestamp;
                            }
                            break;
                        case ePacketPhase.eTimestamp:
                            currentPacket.timestamp = intval;
                            packetPhase = ePacketPhase.eLength;
                            break;
                        case ePacketPhase.eLength:
                            // For example, 0x1A2B0006 gives a length of 6 and a crc of 0x1A2B.
                            currentPacket.length = (intval & 0xFFFF);
                            currentPacket.crc = ((intval>>16) & 0xFFFF);
                            packetDataIndex = 0;
                            currentPacket.data = new int[currentPacket.length];
                            packetPhase = ePacketPhase.eData;
                            // A zero-length packet completes here, with no data word to wait for.
                            if (currentPacket.length == 0) goto case ePacketPhase.eData;
                            break;
                        case ePacketPhase.eData:
                            // For a zero-length packet, reached by the goto, nothing is stored,
                            // because intval still holds the length word; the packet completes at
                            // once.
                            if (packetDataIndex < currentPacket.length)
                            {
                                currentPacket.data[packetDataIndex++] = intval;
                            }
                            if (packetDataIndex >= currentPacket.length)
                            {
								uint crcCalc;
								crcCalc = 0;


								// The CRC starts from 0 and is chained over the header, timestamp
								// and length words, then the data words. Only its low 16 bits are
								// compared.
								crcCalc = Crc32.crc32Value(crcCalc, (uint)currentPacket.rawId);

								crcCalc = Crc32.crc32Value(crcCalc, (uint)currentPacket.timestamp);

								crcCalc = Crc32.crc32Value(crcCalc, (uint)currentPacket.length);

                                crcCalc = Crc32.crc32(crcCalc, currentPacket.data, (uint)currentPacket.length);
                                
    							// A crc field of 0 skips the check.
    							if ((crcCalc & 0xFFFF) == currentPacket.crc || currentPacket.crc == 0)
                                {
                                    packetFifo.Enqueue(currentPacket);
                                }
                                else
                                {
                                    NumberPacketCrcErrors++;
                                    packetFifo.Enqueue(currentPacket);
                                }
                                // Every completed packet is logged, whatever its CRC result.
                                pipeline.LogStream(currentPacket.ToLogString());
                                packetPhase = ePacketPhase.eId;
                            }
                            break;
                    }
                    // The token has been used. The stage goes back to eAssemble unless a bad
                    // header just switched it to eResync.
                    packetStringBuild.Clear();
                    if (packetBuildStage != ePacketBuildStage.eResync)
                    {
                        packetBuildStage = ePacketBuildStage.eAssemble;//required for the cases of resync
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether any stream data has been read yet.
        /// </summary>
        public bool DebugFlag()
        {
            return debugFlag;
        }

		private void _streamWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Resetting the parser state lets each run start by expecting a header token. The loop
			// stops on cancellation, on disconnection or on a read of zero; only the zero read
			// sends an end-of-stream report.
			incomingFifo.Clear();
			packetFifo.Clear();

            packetStringBuild = new StringBuilder();
            packetPhase = ePacketPhase.eId;
            packetBuildStage = ePacketBuildStage.eAssemble;
            packetCount = 0;

			// Each Read fills at most 128 characters.
			char[] data = new char[128];
			int n;

			NumberPacketCrcErrors = 0;
			NumberPacketHeaderErrors = 0;

			while (true)
			{
				if (_streamWorker.CancellationPending)
				{
					break;
				}
				if (pipeline.IsConnected() == false)
				{
					break;
				}
				n = pipeline.Read(data, 0, data.Length);
				
				// A zero-length read counts as end of stream. The report it sends has null arrays,
				// so the event arrives with three empty arrays.
				if (n == 0)
				{
					//Report end to graph
					_streamWorker.ReportProgress(0, new Tuple<int, int, int[], int[], int[]>(PartialArrayIntAvailableEventArgs.PACKET_END_OF_STREAM, 0, null, null, null));
					
					break;
				}
				for (int i = 0; i < n; i++)
				{
					incomingFifo.Enqueue(data[i]);
				}
				debugFlag = true;
                ProcessIncomingStream(incomingFifo, packetFifo);

				if (packetFifo.Count != 0)
				{
                    packetCount += 1;
					while (packetFifo.Count != 0)
					{
						ArrayList listArray1 = new ArrayList();
						ArrayList listArray2 = new ArrayList();
						ArrayList listArray3 = new ArrayList();
						Packet pkt = (Packet)packetFifo.Dequeue();

						// Dispatch is on the high nibble. For this family the low nibble is the
						// number of interleaved channels: with id 0x12 and data a0 b0 a1 b1 a2 b2,
						// array1 becomes [a0,a1,a2] and array2 becomes [b0,b1,b2]. Words that do
						// not fill a whole set are dropped, and a channel count outside 1 to 3
						// reports empty arrays.
						if ((pkt.id & 0xF0) == PartialArrayIntAvailableEventArgs.PACKET_MAX30101)
						{
							int index = 0;
							int numSets = pkt.id & 0xF;
							if (numSets == 1)
							{
								while (index < pkt.length)
								{
									listArray1.Add(pkt.data[index++]);
								}
							}
							if (numSets == 2)
							{
								while (index + 1 < pkt.length)
								{
									listArray1.Add(pkt.data[index++]);
									listArray2.Add(pkt.data[index++]);
								}
							}
							if (numSets == 3)
							{
								while (index + 2 < pkt.length)
								{
									listArray1.Add(pkt.data[index++]);
									listArray2.Add(pkt.data[index++]);
									listArray3.Add(pkt.data[index++]);
								}
							}
							int[] array1 = (int[])listArray1.ToArray(typeof(int));
							int[] array2 = (int[])listArray2.ToArray(typeof(int));
							int[] array3 = (int[])listArray3.ToArray(typeof(int));

							_streamWorker.ReportProgress(0, new Tuple<int, int, int[], int[], int[]>(pkt.id, pkt.timestamp, array1, array2, array3));
						}
						else if ((pkt.id & 0xF0) == PartialArrayIntAvailableEventArgs.PACKET_LIS2DH)
						{
							int index = 0;
							// Three interleaved channels; leftover words past the last complete
							// triple are dropped.
							while (index + 2 < pkt.length)
							{
								listArray1.Add(pkt.data[index++]);
								listArray2.Add(pkt.data[index++]);
								listArray3.Add(pkt.data[index++]);
							}

							int[] array1 = (int[])listArray1.ToArray(typeof(int));
							int[] array2 = (int[])listArray2.ToArray(typeof(int));
							int[] array3 = (int[])listArray3.ToArray(typeof(int));

							_streamWorker.ReportProgress(0,
								new Tuple<int, int, int[], int[], int[]>(pkt.id, pkt.timestamp, array1, array2, array3));
						}

                        // Only the high nibble is tested, so ids 0x31 to 0x36 are handled here as
                        // well, as one channel. Packets with an unmatched high nibble, such as
                        // 0x70 or 0xF0, are dequeued without any report.
                        if ((pkt.id & 0xF0) == PartialArrayIntAvailableEventArgs.PACKET_MAX30001_ECG)
                        {
                            int index = 0;
                            while (index < pkt.length)
                            {
                                listArray1.Add(pkt.data[index++]);
                            }

                            int[] array1 = (int[])listArray1.ToArray(typeof(int));
                            int[] array2 = (int[])listArray2.ToArray(typeof(int));
                            int[] array3 = (int[])listArray3.ToArray(typeof(int));
                            _streamWorker.ReportProgress(0, new Tuple<int, int, int[], int[], int[]>(pkt.id, pkt.timestamp, array1, array2, array3));
						}

						// Single-channel packets: all data words go to array1, and array2 and
						// array3 stay empty.
						if (((pkt.id & 0xF0) == PartialArrayIntAvailableEventArgs.PACKET_BMP280_PRESSURE)
							|| ((pkt.id & 0xF0) == PartialArrayIntAvailableEventArgs.PACKET_MAX31725_TEMP1)
							|| ((pkt.id & 0xF0) == PartialArrayIntAvailableEventArgs.PACKET_MAX31725_TEMP2)
							)
						{
							int index = 0;
							while (index < pkt.length)
							{
								listArray1.Add(pkt.data[index++]);
							}

							int[] array1 = (int[])listArray1.ToArray(typeof(int));
							int[] array2 = (int[])listArray2.ToArray(typeof(int));
							int[] array3 = (int[])listArray3.ToArray(typeof(int));

							_streamWorker.ReportProgress(0,
								new Tuple<int, int, int[], int[], int[]>(pkt.id, pkt.timestamp, array1, array2, array3));
						}
					}
				}
			}
		}

		private void _streamWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

	}

	class StreamingParameters
	{
		public int SampleRate { get; set; }
		public int SampleAverage { get; set; }
		public int PulseWidth { get; set; }
		public int AdcFullScaleRange { get; set; }
		public int RedCurrent { get; set; }
		public int IrCurrent { get; set; }
		public int Greencurrent { get; set; }
		public int PilotPa { get; set; }
		public int ProxIntThresh { get; set; }
		public int LedSlot1 { get; set; }
		public int LedSlot2 { get; set; }
		public int LedSlot3 { get; set; }
		public int LedSlot4 { get; set; }
	}
}
