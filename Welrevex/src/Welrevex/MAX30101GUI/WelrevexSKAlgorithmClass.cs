/*
 * Feeds LED samples into a native heart-rate and SpO2 routine in SKA.dll. Each sample goes into a
 * 500-sample sliding list per LED, and on every 100th sample the lists are copied into int arrays
 * and passed through SKA.SKA_work to processIrRed_R5. Which arrays are passed depends on which
 * LEDs the current sample marks valid, and the native results then go out through the base class
 * report method. Clear must run before streaming, because the 500 zeros it adds keep each list's
 * length fixed. The static SKA class holds the P/Invoke declarations and wraps each call so
 * exceptions carry the wrapper's name.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;

namespace Welrevex.MAX30101GUI
{
    public class WelrevexSKAlgorithmClass : WelrevexAlgorithmClass
    {
        #region SKA variables definition
       
        /// <summary>
        /// Number of samples between native runs; with the 500-sample buffer, consecutive runs
        /// share 400 samples.
        /// </summary>
        private  const int  _SKA_windowSize = 100;
        private  const int  _SKA_bufferSize = 500;
        private  int _heartRateBPMint;
        private  float _spO2Percentfloat;
        /// <summary>
        /// ArrayList stores boxed ints, hence the (int) casts when reading back; each sliding list
        /// holds exactly _SKA_bufferSize entries once Clear has filled it.
        /// </summary>
        ArrayList _SKA_IRList = new ArrayList();
        ArrayList _SKA_tempIRList = new ArrayList();
        ArrayList _SKA_redList = new ArrayList();
        ArrayList _SKA_tempRedList = new ArrayList();
        ArrayList _SKA_greenList = new ArrayList();
        ArrayList _SKA_tempGreenList = new ArrayList();
        int _SKA_numSamplesSinceLastCalc = 0;
        /// <summary>
        /// Passed to the native routine as lapsedSecond; Clear sets it to 1 and it rises by one
        /// after each run, so it counts runs since the reset.
        /// </summary>
        int                   _SKA_elapsedSecond= 0;
        /// <summary>
        /// Reused on every run and overwritten in full, since the sliding lists hold exactly 500
        /// entries.
        /// </summary>
        int[]                irBuf = new int[_SKA_bufferSize];
        int[]                redBuf = new int[_SKA_bufferSize];
        int[]                greenBuf = new int[_SKA_bufferSize];
        /// <summary>
        /// Sized to the window and passed as the IrBuffer_filtered_ac and redBuffer_filtered_ac
        /// arguments.
        /// </summary>
        float[]            irAcBuf = new float[_SKA_windowSize];
        float[]            redAcBuf = new float[_SKA_windowSize];
        #endregion

        public WelrevexSKAlgorithmClass()
        {
            Name = "Welrevex Example Algorithm 2 [SKA.dll]";
        }

        public override void Clear()
        {
            // Runs count from 1 after a reset, unlike the field initializer's 0.
            _SKA_elapsedSecond = 1;
            _SKA_IRList = new ArrayList();
            _SKA_tempIRList = new ArrayList();
            _SKA_redList = new ArrayList();
            _SKA_tempRedList = new ArrayList();
            _SKA_greenList = new ArrayList();
            _SKA_tempGreenList = new ArrayList();
            _SKA_numSamplesSinceLastCalc = 0;
            // Without these zeros the lists start empty, each Add then RemoveAt(0) pair would
            // remove the sample just added, and the copy loop would find nothing to copy.
            for (int i = 0; i < _SKA_bufferSize; i++)
            {
                _SKA_IRList.Add(0);
                _SKA_redList.Add(0);
                _SKA_greenList.Add(0);
            }
        }

     
        public override void ConsumeRedIRGreenLEDdata(Int32 sampleNumber, Int32 rawIR, Int32 rawRed, Int32 rawGreen, bool rawIRvalid, bool rawRedvalid, bool rawGreenvalid)
        {
            base.ConsumeRedIRGreenLEDdata(sampleNumber, rawIR, rawRed, rawGreen, rawIRvalid, rawRedvalid, rawGreenvalid);

                // Algo settings update ----------------
                bool _SKA_SPO2valid = false;
                bool _SKA_HeartRateValid = false;
                float _SKA_spO2ErrorStatusFloat = 0;

                // Held-back samples are moved in first, oldest first, and each one counts toward
                // the next run.
                for (int i = 0; i < _SKA_tempRedList.Count; i++)
                {
                    _SKA_IRList.Add((int)_SKA_tempIRList[i]);
                    _SKA_IRList.RemoveAt(0);

                    _SKA_redList.Add((int)_SKA_tempRedList[i]);
                    _SKA_redList.RemoveAt(0);

                    _SKA_greenList.Add((int)_SKA_tempGreenList[i]);
                    _SKA_greenList.RemoveAt(0);

                    _SKA_numSamplesSinceLastCalc++;
                }
                _SKA_tempIRList.Clear();
                _SKA_tempRedList.Clear();
                _SKA_tempGreenList.Clear();

                // Add followed by RemoveAt(0) drops the oldest sample, so each list stays at 500
                // entries.
                if (_SKA_numSamplesSinceLastCalc < _SKA_windowSize)
                {
                    _SKA_IRList.Add(rawIR);
                    _SKA_IRList.RemoveAt(0);

                    _SKA_redList.Add(rawRed);
                    _SKA_redList.RemoveAt(0);

                    _SKA_greenList.Add(rawGreen);
                    _SKA_greenList.RemoveAt(0);

                }
                else   
                {
                    _SKA_tempIRList.Add(rawIR);
                    _SKA_tempRedList.Add(rawRed);
                    _SKA_tempGreenList.Add(rawGreen);
                }
                _SKA_numSamplesSinceLastCalc++;

                // Worked case: after a reset the counter is 0, samples one to 99 raise it to 99,
                // and the 100th raises it to 100, so the run fires and the counter starts over.
                if (_SKA_numSamplesSinceLastCalc >= _SKA_windowSize) //window size is 100 samples
                {
                    _SKA_numSamplesSinceLastCalc = 0;

                    for (int i = 0; i < _SKA_IRList.Count; i++)
                    {
                        irBuf[i] = (int)_SKA_IRList[i];
                        redBuf[i] = (int)_SKA_redList[i];
                        greenBuf[i] = (int)_SKA_greenList[i];
                    }


                    // The mode comes from the validity flags of the current sample only; when a
                    // single channel is usable, its buffer is passed as both the IR and the red
                    // input.
                    if (rawGreenvalid && !rawIRvalid) //green LED mode
                    {
                        SKA.SKA_work(_SKA_elapsedSecond, greenBuf, greenBuf, ref _heartRateBPMint, ref _spO2Percentfloat, ref _SKA_SPO2valid, ref _SKA_HeartRateValid, ref _SKA_spO2ErrorStatusFloat, irAcBuf, redAcBuf);
                        
                    }
                    else if (rawRedvalid && !rawIRvalid && !rawGreenvalid)

                    {

                     SKA.SKA_work(_SKA_elapsedSecond, redBuf, redBuf, ref _heartRateBPMint, ref _spO2Percentfloat, ref _SKA_SPO2valid, ref _SKA_HeartRateValid, ref _SKA_spO2ErrorStatusFloat, irAcBuf, redAcBuf);

                    }
                    else // normal case, using IR LED required for SPO2 calculation
                    {

                                // Every other combination lands here with the real IR and red
                                // buffers, including IR valid with red invalid.
                                SKA.SKA_work(_SKA_elapsedSecond, irBuf, redBuf, ref _heartRateBPMint, ref _spO2Percentfloat, ref _SKA_SPO2valid, ref _SKA_HeartRateValid, ref _SKA_spO2ErrorStatusFloat, irAcBuf, redAcBuf);
                    }
                      
                            
             
                       



                
                _SKA_elapsedSecond = _SKA_elapsedSecond + 1;

            // Applied after the native call, so it overrides the SpO2 validity the routine
            // returned; heart-rate validity stays as returned.
            if (!rawRedvalid || !rawIRvalid)
            {
                _SKA_SPO2valid = false; // SPO2 valid only when both red and IR LEDs sampled
                
            }

            // The ref fields keep their values between runs, so whatever the native call left
            // there is what gets reported.
            // Heart-rate signal strength is always reported as 0. The native SpO2 error status is
            // passed in the SpO2 signal-strength slot.
            ReportResultsHeartRateSpO2dataAvailable(_heartRateBPMint, _SKA_HeartRateValid, 0, _spO2Percentfloat, _SKA_SPO2valid, _SKA_spO2ErrorStatusFloat);



           
            }
          



        }
    } // end of class WelrevexSKAlgorithmClass


    public static class SKA
    {

        /// <summary>
        /// SetLastError lets callers read the native error code through Marshal.GetLastWin32Error
        /// after a call.
        /// </summary>
        [DllImport("SKA.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        private static extern void processIrRed_R5_initialize();


        [DllImport("SKA.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        private static extern void processIrRed_R5_terminate();

        /// <summary>
        /// No array lengths cross the boundary, so the routine works on the sizes the caller
        /// allocates: 500 ints for irBuf and redBuf, 100 floats for each filtered buffer. By
        /// default the ref bool arguments are marshaled as 4-byte Win32 BOOL values.
        /// </summary>
        [DllImport("SKA.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        internal static extern void processIrRed_R5(Int32 lapsedSecond, Int32[] irBuf, Int32[] redBuf, ref Int32 HR, ref float SPO2,
                                        ref bool SPO2valid, ref bool HRvalid, ref float SPO2errorStatus,
                                        float[] IrBuffer_filtered_ac, float[] redBuffer_filtered_ac);


        public static void SKA_init()
        {
            try
            {

                processIrRed_R5_initialize();

            }

            catch (Exception ex)
            {
                // new StackFrame() refers to this method, so the message ends with SKA_init; the
                // thrown Exception carries the original message but not its type or stack trace.
                throw new Exception(ex.Message + Environment.NewLine + new StackFrame().GetMethod().Name);
            }
        }

        public static void SKA_term()
        {
            try
            {

                processIrRed_R5_terminate();

            }

            catch (Exception ex)
            {

                throw new Exception(ex.Message + Environment.NewLine + new StackFrame().GetMethod().Name);
            }
        }

        public static void SKA_work(Int32 lapsedSecond, Int32[] irBuf, Int32[] redBuf, ref Int32 HR, ref float SPO2, ref bool SPO2valid, ref bool HRvalid, ref float SPO2error,
                                            float[] IrBuffer_filtered_ac, float[] redBuffer_filtered_ac)
        {
            try
            {
                
                // Arguments are forwarded unchanged, so the ref outputs land directly in the
                // caller's variables.
                processIrRed_R5(lapsedSecond, irBuf, redBuf, ref HR, ref SPO2, ref SPO2valid, ref HRvalid, ref SPO2error, IrBuffer_filtered_ac, redBuffer_filtered_ac);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + Environment.NewLine + new StackFrame().GetMethod().Name);
            }
        }

    }
}
