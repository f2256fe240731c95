/*
 * Turns a complex IQ waveform and up to four marker tracks into instrument download images, and
 * separately streams the same data into an export file. The constructors that take an IQ_Waveform
 * fill the blocked big-endian IQ image and the per-sample marker bytes, and record peak and RMS
 * statistics. CreateScpiCommands then combines those stored images with an EsgProperty into an
 * ordered command list, so the images must be filled before it runs. ExportWaveformData reads the
 * IQ_Waveform passed to it directly rather than the stored images. Both CreateScpiCommands and
 * ExportWaveformData replace the held ArbProperty with the one carried inside the EsgProperty they
 * receive.
 */
using System;
using SignalStudio.Component;
using SignalStudio.Component.Engine;
using SignalStudio.ESG_C.Model;

using Agilent.SignalStudio.Data;

namespace SignalStudio.ESG_C.Component
{
    /// <summary>
    /// ARBファイル作成クラス
    /// </summary>
    public class ESG_C_Waveform : baseComponent
    {
        /// <summary>
        /// Samples per download block. Each sample takes 4 bytes, so a full block is 16 MiB. For
        /// example, 5,000,000 samples give 2 blocks: the first is full and the second holds 805,696
        /// samples.
        /// </summary>
        const int WAVEFORM_BLOCK_SIZE    = 4 * 1024 * 1024;
        /// <summary>
        /// Samples per export block. Only one block's I, Q and marker arrays are built at a time
        /// before being streamed.
        /// </summary>
        const int EXPORT_WAVEFORM_BLOCK_SIZE = 1 * 1024 * 1024;
                
        //==================================================
        // Private data
        //==================================================
        EsgFilename     m_filename;
        /// <summary>
        /// Supplies the SCPI argument strings and the header argument string. CreateScpiCommands
        /// and ExportWaveformData replace it with esg.ArbSetting.
        /// </summary>
        ArbProperty     m_arbProperty;

        // waveform data
        byte[][]        m_waveform = null;
        /// <summary>
        /// m_waveform above holds the IQ download image as blocks. m_marker holds one byte per
        /// sample, with marker n in bit n-1. Both stay null until their Set methods run.
        /// </summary>
        byte[]          m_marker = null;

        //----------------------------------------------------------------------
        // IQ wave statistics
        //----------------------------------------------------------------------
        double m_waveform_peak = 0;
        /// <summary>
        /// Peak and RMS taken from the wave statistics. They go into the SCPI header argument
        /// string, and into the export header only when both are above zero.
        /// </summary>
        double m_waveform_rms = 0;
        //----------------------------------------------------------------------

        //==================================================
        // Public properties
        //==================================================

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ESG_C_Waveform()
        {
            // The waveform and marker images stay null here. SetWaveformDataFromComplexBuffer and
            // SetMarkerDataFromDataBitArray must be called before CreateScpiCommands, which
            // indexes WaveformData[0].
            m_arbProperty = new ArbProperty();
            m_filename = new EsgFilename();
        }

        /// <summary>
        /// A filename passed in is flagged valid, unlike the default "Waveform" name.
        /// </summary>
        public ESG_C_Waveform(string filename)
        {
            m_arbProperty = new ArbProperty();
            m_filename = new EsgFilename(filename);
        }
        /// <summary>
        /// Fills the waveform and marker images at construction, with progress reported through
        /// service requests. It then copies the sampling ratio into the sampling clock setting and
        /// the wave statistics into the peak and RMS fields.
        /// </summary>
        public ESG_C_Waveform(string filename, IQ_Waveform iq_wave)
        {
            m_arbProperty = new ArbProperty();
            m_filename = new EsgFilename(filename);
            SetWaveformDataFromComplexBuffer(iq_wave.waveformData.IQ);
            SetMarkerDataFromDataBitArray(iq_wave.waveformData.Marker1, iq_wave.waveformData.Marker2, iq_wave.waveformData.Marker3, iq_wave.waveformData.Marker4);

            Property.SamplingClock.Value = iq_wave.samplingRatio;
            m_waveform_peak = iq_wave.waveformData.WaveStatistics.Peak;
            m_waveform_rms = iq_wave.waveformData.WaveStatistics.RMS_Leveling;
        }
        
        /// <summary>
        /// Same steps as the two-argument form, except that the settings start from new
        /// ArbProperty(arb) instead of defaults.
        /// </summary>
        public ESG_C_Waveform(string filename, IQ_Waveform iq_wave, ArbProperty arb)
        {
            // copy constructor
            m_arbProperty = new ArbProperty(arb);
            m_filename = new EsgFilename(filename);
            
            SetWaveformDataFromComplexBuffer(iq_wave.waveformData.IQ);
            SetMarkerDataFromDataBitArray(iq_wave.waveformData.Marker1, iq_wave.waveformData.Marker2, iq_wave.waveformData.Marker3, iq_wave.waveformData.Marker4);

            Property.SamplingClock.Value = iq_wave.samplingRatio;
            m_waveform_peak = iq_wave.waveformData.WaveStatistics.Peak;
            m_waveform_rms = iq_wave.waveformData.WaveStatistics.RMS_Leveling;
        }
        /// <summary>
        /// ファイル名
        /// </summary>
        public EsgFilename filename
        {
            get
            {
                return m_filename;
            }
        }

        /// <summary>
        /// ArbProperty
        /// </summary>
        public ArbProperty Property
        {
            get
            {
               return m_arbProperty;
            }
           
        }

        /// <summary>
        /// Every block except the last holds WAVEFORM_BLOCK_SIZE * 4 bytes. The last holds the
        /// remaining samples times 4.
        /// </summary>
        public byte[][] WaveformData
        {
            get
            {
                return m_waveform;
            }
        }

        /// <summary>
        /// One marker byte per sample, in the layout built by SetMarkerDataFromDataBitArray.
        /// </summary>
        public byte[] MakerData
        {
            get
            {
                return m_marker;
            }
        }

        /// <summary>
        /// Waveform設定。read only.
        /// </summary>
        /// <param name="src"></param>
        public void SetWaveformDataFromComplexBuffer(Complex[] src)
        {
            // Splits src into blocks of at most WAVEFORM_BLOCK_SIZE samples and sizes each block
            // at 4 bytes per sample. It fills them in order using one running index into src,
            // sends one progress update per block, and resets the bar to 0 at the end.
            CallServiceRequest("STATUSBAR_UPDATE_MESSAGE", "Preparing Download Images...", 0);
            short in_pdata, q_data;
            // Ceiling division: a partial final block still counts as a block.
            int blocks = (src.Length + WAVEFORM_BLOCK_SIZE - 1)/ WAVEFORM_BLOCK_SIZE;
            CallServiceRequest("PROGRESS_BAR", "INIT", blocks);
            m_waveform = new byte[blocks][];
            for (int i = 0; i < blocks - 1; i++)
            {
                m_waveform[i] = new byte[WAVEFORM_BLOCK_SIZE * 4];
            }
            // (n - 1) % B + 1 always lies in 1..B, so an exact multiple yields a full last block
            // rather than an empty one. For example, 8,388,608 samples give two full blocks.
            m_waveform[blocks - 1] = new byte[((src.Length - 1) % WAVEFORM_BLOCK_SIZE + 1) * 4];

            int index_num = 0;
            for (int i = 0; i < blocks; i++)
            {
                int index = 0;
                for (int j = 0; j < m_waveform[i].Length / 4; j++)
                {
                    // Scales each component to 16 bits. Convert.ToInt16 rounds to nearest with
                    // ties to even, and throws OverflowException when the scaled value leaves
                    // -32768..32767. For example, 0.5 * 32767 = 16383.5 becomes 16384.
                    in_pdata = System.Convert.ToInt16(src[index_num].Re * 0x7fff);
                    q_data = System.Convert.ToInt16(src[index_num++].Im * 0x7fff);
                    m_waveform[i][index++] = System.Convert.ToByte((in_pdata >> 8) & 0xff);
                    m_waveform[i][index++] = System.Convert.ToByte(in_pdata & 0xff);
                    m_waveform[i][index++] = System.Convert.ToByte((q_data >> 8) & 0xff);
                    m_waveform[i][index++] = System.Convert.ToByte(q_data & 0xff);
                }
                CallServiceRequest("PROGRESS_BAR", "UPDATE", i+1);
            } 
            CallServiceRequest("PROGRESS_BAR", "INIT", 0);
        }
        /// <summary>
        /// marker data設定。read only
        /// </summary>
        public void SetMarkerDataFromDataBitArray(DataBitArray marker1, DataBitArray marker2, DataBitArray marker3, DataBitArray marker4)
        {
            // Builds one byte per sample by OR-ing 0x01, 0x02, 0x04 and 0x08 for markers 1 to 4
            // wherever that marker's value at the index is nonzero. A null marker leaves its bit
            // clear for every sample.
            byte marker = 0;
            bool mk1 = false;
            bool mk2 = false;
            bool mk3 = false;
            bool mk4 = false;
            // Every marker is optional; the length comes from the first one given, and with none
            // the marker data is empty.
            DataBitArray first = marker1 != null ? marker1 : marker2 != null ? marker2 : marker3 != null ? marker3 : marker4;
            int marker_length = first == null ? 0 : first.Length;
            
            m_marker = new byte[marker_length];

            if (marker1 != null)
            {
                mk1 = true;
            }
            if (marker2 != null)
            {
                mk2 = true;
            }
            if (marker3 != null)
            {
                mk3 = true;
            }
            if (marker4 != null)
            {
                mk4 = true;
            }

            // Every non-null marker is read at the same index, so each needs at least
            // marker_length entries.
            for (int i = 0; i < marker_length; i++)
            {
                // Example: marker1[i] = 1, marker3[i] = 1, marker2 zero and marker4 null gives
                // 0x01 | 0x04 = 0x05.
                marker = mk1 == true && marker1[i] != 0 ? (byte)(0x01) : (byte)(0x00);
                marker |= mk2 == true && marker2[i] != 0 ? (byte)(0x02) : (byte)(0x00);
                marker |= mk3 == true && marker3[i] != 0 ? (byte)(0x04) : (byte)(0x00);
                marker |= mk4 == true && marker4[i] != 0 ? (byte)(0x08) : (byte)(0x00);

                m_marker[i] = marker;
            }
        }


        /// <summary>
        /// Builds, but does not send, the commands that download the stored images and configure
        /// the instrument from esg. It first adopts esg.ArbSetting as the held settings, so every
        /// Property read below comes from esg.
        /// </summary>
        public ScpiCommands CreateScpiCommands(EsgProperty esg, int waveformType)
        {
             /*****************************************

            GPIBコマンドの作成

                 * ArbPropertyの設定

             *****************************************/

            m_arbProperty = esg.ArbSetting;

            // Quoted BBG1 memory paths, for example "WFM1:name" for the IQ data and "MKR1:name"
            // for the markers.
            string filename = "\"" + m_filename.GetScpiFilename(EsgFilename.StorageType.BBG1, EsgFilename.ContentsType.Waveform) +"\"";
            string marker   = "\"" + m_filename.GetScpiFilename(EsgFilename.StorageType.BBG1, EsgFilename.ContentsType.Marker) + "\"";
            
            ScpiCommands commands = new ScpiCommands();

            // Continuous load
            commands.Add(":RAD:ARB:STAT OFF");
            // ARB playback is turned off before any writes. The first block creates the file and
            // each later block is appended in order, so the instrument file ends up holding the
            // whole image.
            commands.Add(":MEM:DATA " + filename + ",", WaveformData[0]);
            for(int i =1; i< WaveformData.Length; i++)
            {
                commands.Add(":MEM:DATA:APPEND " + filename + ",", WaveformData[i]);
            }
            // The marker image goes out whole in one command, not in blocks.
            commands.Add(":MEM:DATA " + marker + ",", MakerData);
            
            // Set ARB parameters
            commands.Add(":RAD:ARB:WAV " + filename);
            commands.Add(":RAD:ARB:STAT ON");
            // The header is written after the waveform is selected and ARB is on, using the peak
            // and RMS fields.
            commands.Add(":RAD:ARB:HEAD:WRIT " + filename + "," + Property.GetHeaderArgString(m_waveform_peak, m_waveform_rms));
            commands.Add(":SOUR:FREQ:CW " + esg.EsgFrequency.SCPI);
            commands.Add(":SOUR:POW " + esg.EsgAmplitude.SCPI);
            commands.Add(":SOUR:POW:ALC:BAND 100");

            // add below commands at v1.2.0 for FSKBurst fmt
            commands.Add(":RAD:ARB:WAV " + filename); 
            // Sends ON or OFF from the boolean high-crest setting.
            commands.Add(":RAD:ARB:HCR " + (Property.HighCrestMode.Value? "ON" : "OFF")); 
            // waveformType is inserted as a plain integer between the filename and the fixed
            // ",1,0" arguments.
            commands.Add(":MMEM:HEAD:PRIV " + filename + "," + waveformType + ",1,0");
            commands.Add(":RAD:ARB:HEAD:SAVE"); 

            // ref source
            commands.Add(":RAD:ARB:CLOC:REF " + Property.BbgReferenceSource.name);
            // The external reference frequency is sent whatever reference source is chosen.
            commands.Add(":RAD:ARB:CLOC:REF:EXT:FREQ " + Property.ExtBbgRefFreqInHz.SCPI);

            // IQ adjustment
            commands.Add(":DM:IQAD:GAIN " + Property.IqGainBalanceS1.SCPI);
            commands.Add(":DM:IQAD:IOFF " + Property.IOffset.SCPI);
            commands.Add(":DM:IQAD:QOFF " + Property.QOffset.SCPI);
            commands.Add(":DM:IQAD:QSK " + Property.QuadSkew.SCPI);
            // Skew and delay get an explicit NS unit suffix; the external trigger delay below gets
            // MS.
            commands.Add(":DM:IQAD:SKEW " + Property.IQSkew.SCPI + "NS");
            commands.Add(":DM:IQAD:DEL " + Property.IQDelay.SCPI + "NS");
            commands.Add(":DM:IQAD " + Property.IqAdjState.SCPI);

            // ARB Trigger Setting
            commands.Add(":RAD:ARB:TRIG:TYPE " + Property.Triggertype.SCPI);
            commands.Add(":RAD:ARB:TRIG " + Property.Triggersource.SCPI);
            commands.Add(":RAD:ARB:TRIG:EXT " + Property.Trigextsource.SCPI);
            commands.Add(":RAD:ARB:TRIG:EXT:SLOP " + Property.ExtTrigPolarity.SCPI);
            commands.Add(":RAD:ARB:TRIG:EXT:DEL:STAT " + Property.TrigExtDelay.SCPI);
            commands.Add(":RAD:ARB:TRIG:EXT:DEL " + Property.ExtDelayTime.SCPI + "MS");
            commands.Add(":RAD:ARB:TRIG:TYPE:CONT " + Property.Continuousmode.SCPI);
            commands.Add(":RAD:ARB:RETR " + Property.Retriggermode.SCPI);
            commands.Add(":RAD:ARB:TRIG:TYPE:SADV " + Property.SegAdvancemode.SCPI);
            commands.Add(":RAD:ARB:TRIG:TYPE:GATE:ACT " + Property.Triggateactive.SCPI);
            
            // The caller receives the list in the order the commands were added.
            return commands;
        }

        /// <summary>
        /// Writes an export file straight from iq_wave, using esg for the header. Settings are
        /// adopted first, so a later download uses the same ArbProperty. Returns true whenever it
        /// completes; failures surface only as exceptions.
        /// </summary>
        public bool ExportWaveformData(string filename, IQ_Waveform iq_wave, EsgProperty esg, int waveformType)
        {
            // ExportWaveformData 引数によって装置DLもできるようにArbPropertyを更新する
            m_arbProperty = esg.ArbSetting;

            CallServiceRequest("STATUSBAR_UPDATE_MESSAGE", "Writing Export file...", 0);
            /*****************************************

             WPLStreamingExporter 

                WPLStreamingExporter(String fileName, String waveformType, WPLHeaderInfo wplHeader);
                waveformType = "WT12"   //  WT12:1.X以上　, WT10:1.X未満
                wplHeader    = WPLHeaderInfo クラスのインスタンス

             *****************************************/
            WPLHeaderInfo headerInfo = new WPLHeaderInfo();
            headerInfo.SetRes48(); // Export file should set include Runtime-Scaling 0.8
            // Example: waveformType 12 gives "WT12".
            string waveType = "WT" + waveformType;
            headerInfo.SetText(esg.ArbSetting.Comment);   //Get from SGSettings.ARB
            headerInfo.SetFreq(esg.EsgFrequency.doubleValue);
            headerInfo.SetRate(esg.ArbSetting.SamplingClock.doubleValue); // from ArbProperty.SampleRate
            headerInfo.SetScal(esg.ArbSetting.RuntimeScaling.doubleValue);  // from RuntimeScaleFactor
            // Filter codes: -2 means auto, 0 means through, and otherwise the bandwidth in Hz. An
            // enum value not listed here calls no setter.
            switch (esg.ArbSetting.IqModulationFitler.Value)
            {
                case ArbIqModFilter.Type.AUTO:
                    headerInfo.SetModFilter(-2);    //special
                    //"Auto, 0="Through";    -2="Auto";
                    break;
                case ArbIqModFilter.Type.F2MHz:
                    headerInfo.SetModFilter(2.1e6);
                    //"2Mhz ", 2.1e6="2.1MHz" 
                    break;
                case ArbIqModFilter.Type.F40MHz:
                    headerInfo.SetModFilter(40e6);
                    //"40Mhz", 4.0e7="40MHz(w-cdma IQ+GCOM)");
                    break;
                case ArbIqModFilter.Type.THROUGH:
                    headerInfo.SetModFilter(0);
                    //"Through"
                    break;
            }
            switch (esg.ArbSetting.IqOutputFitler.Value)
            {
                case ArbIqOutFilter.Type.AUTO:
                    headerInfo.SetOutputFilter(-2);    //Auto
                    //"Auto, 0="Through";    -2="Auto";
                    break;
                case ArbIqOutFilter.Type.F40MHz:
                    headerInfo.SetOutputFilter(40e6);
                    //"40Mhz", 4.0e7="40MHz(w-cdma IQ+GCOM)");
                    break;
                case ArbIqOutFilter.Type.THROUGH:
                    headerInfo.SetOutputFilter(0);
                    //"Through"
                    break;
            }
            // Written as the constant 2 regardless of settings.
            headerInfo.SetAutoAtten(2);    //always On
            // Auto modulation attenuation is written as -2; otherwise its value is converted to
            // double.
            if (esg.ArbSetting.IqModulationAtten.type == ArbIqModAtten.Type.AUTO)
            {
                headerInfo.SetModAtten(-2);
            }
            else
            {
                headerInfo.SetModAtten(Convert.ToDouble(esg.ArbSetting.IqModulationAtten.Value));
            }

            // Routing code: 0 for none, 1 to 4 for the marker number, -1 for unspecified. The
            // ALT_POWER and BURST_PULSE switches below use the same mapping.
            switch (esg.ArbSetting.ALC_HOLD.Value)
            {
                case ArbMarkerSelection.Selection.NONE :
                    headerInfo.SetAlcHoldRouting(0);
                    break;
                case ArbMarkerSelection.Selection.Marker1:
                    headerInfo.SetAlcHoldRouting(1);
                    break;
                case ArbMarkerSelection.Selection.Marker2:
                    headerInfo.SetAlcHoldRouting(2);
                    break;
                case ArbMarkerSelection.Selection.Marker3:
                    headerInfo.SetAlcHoldRouting(3);
                    break;
                case ArbMarkerSelection.Selection.Marker4:
                    headerInfo.SetAlcHoldRouting(4);
                    break;
                case ArbMarkerSelection.Selection.UNSPecified :
                    headerInfo.SetAlcHoldRouting(-1);
                    break;

            }
            switch (esg.ArbSetting.ALT_POWER.Value)
            {
                case ArbMarkerSelection.Selection.NONE :
                    headerInfo.SetAltPowerRouting(0);
                    break;
                case ArbMarkerSelection.Selection.Marker1:
                    headerInfo.SetAltPowerRouting(1);
                    break;
                case ArbMarkerSelection.Selection.Marker2:
                    headerInfo.SetAltPowerRouting(2);
                    break;
                case ArbMarkerSelection.Selection.Marker3:
                    headerInfo.SetAltPowerRouting(3);
                    break;
                case ArbMarkerSelection.Selection.Marker4:
                    headerInfo.SetAltPowerRouting(4);
                    break;
                case ArbMarkerSelection.Selection.UNSPecified :
                    headerInfo.SetAltPowerRouting(-1);
                    break;

            }
            switch (esg.ArbSetting.BURST_PULSE.Value)
            {
                case ArbMarkerSelection.Selection.NONE :
                    headerInfo.SetPulseRouting(0);
                    break;
                case ArbMarkerSelection.Selection.Marker1:
                    headerInfo.SetPulseRouting(1);
                    break;
                case ArbMarkerSelection.Selection.Marker2:
                    headerInfo.SetPulseRouting(2);
                    break;
                case ArbMarkerSelection.Selection.Marker3:
                    headerInfo.SetPulseRouting(3);
                    break;
                case ArbMarkerSelection.Selection.Marker4:
                    headerInfo.SetPulseRouting(4);
                    break;
                case ArbMarkerSelection.Selection.UNSPecified :
                    headerInfo.SetPulseRouting(-1);
                    break;

            }

            // High crest is stored as 1 or 0.
            if (esg.ArbSetting.HighCrestMode.Value)
            {
                headerInfo.SetHighCrest(1);
            }
            else
            {
                headerInfo.SetHighCrest(0);
            }

            // Polarity flag is 1 for NEGATIVE and 0 for any other value.
            headerInfo.SetMarkerPolarity(1, esg.ArbSetting.Marker1_Polarity.Value == Polarity.Type.NEGATIVE?1:0);
            headerInfo.SetMarkerPolarity(2, esg.ArbSetting.Marker2_Polarity.Value == Polarity.Type.NEGATIVE?1:0);
            headerInfo.SetMarkerPolarity(3, esg.ArbSetting.Marker3_Polarity.Value == Polarity.Type.NEGATIVE?1:0);
            headerInfo.SetMarkerPolarity(4, esg.ArbSetting.Marker4_Polarity.Value == Polarity.Type.NEGATIVE?1:0);

            //
            // set waveform statistics
            //
            if (iq_wave.waveformData.WaveStatistics != null)
            {
                // With no statistics object, the values already held are kept. These come from the
                // constructor or an earlier call, or are zero for a parameterless instance.
                m_waveform_peak = iq_wave.waveformData.WaveStatistics.Peak;
                m_waveform_rms = iq_wave.waveformData.WaveStatistics.RMS_Leveling;
            }
            // If either value is zero, no peak or RMS goes into the header.
            if (m_waveform_peak > 0 && m_waveform_rms > 0)
            {
                headerInfo.SetPeakPower(m_waveform_peak);
                headerInfo.SetRms(m_waveform_rms);
            }

            /*****************************************

             Formatology

             *****************************************/

            Complex[] iq = iq_wave.waveformData.IQ;
            // Example: 2,500,000 samples give 3 blocks. The last holds (2,499,999 % 1,048,576) + 1
            // = 402,848 samples.
            int blocks = (iq.Length + EXPORT_WAVEFORM_BLOCK_SIZE - 1) / EXPORT_WAVEFORM_BLOCK_SIZE;
            CallServiceRequest("PROGRESS_BAR", "INIT", blocks);
            // The exporter is created only after the header is fully populated.
            WPLStreamingExporter sfile = new WPLStreamingExporter(filename, waveType, headerInfo);
            
            // marker
            int markerNumber = 0;
            // markerNumber ends as the highest marker number present, not the count present. For
            // example, only Marker2 present gives markerNumber 2 and flags false, true, false,
            // false.
            bool[] Marker = new bool[4];
            if (iq_wave.waveformData.Marker1 != null){
                Marker[0] = true;
                markerNumber = 1;
            }
            if (iq_wave.waveformData.Marker2 != null) {
                Marker[1] = true;
                markerNumber = 2;
            }
            if (iq_wave.waveformData.Marker3 != null)
            {
                Marker[2] = true;
                markerNumber = 3;
            }
            if (iq_wave.waveformData.Marker4 != null)
            {
                Marker[3] = true;
                markerNumber = 4;
            }
            // Tells the exporter how many marker bytes each sample carries; 0 when no marker is
            // present.
            sfile.Start(markerNumber);   // marker on

            int iq_index = 0;
            for (int i = 0; i < blocks; i++)
            {
                // Same last-block formula as the download image, so an exact multiple ends with a
                // full block.
                int sampleInBlock =  i == blocks - 1? (iq.Length - 1) % EXPORT_WAVEFORM_BLOCK_SIZE + 1: EXPORT_WAVEFORM_BLOCK_SIZE;

                double[] iReal = new double[sampleInBlock];
                double[] iImag = new double[sampleInBlock];
                // Holds markerNumber interleaved bytes per sample. A missing marker below the
                // highest present one is written as 0.
                byte[]   iMark = new byte[sampleInBlock * markerNumber];

                for (int j = 0; j < sampleInBlock; j++)
                {
                    iReal[j] = iq[iq_index].Re;
                    iImag[j] = iq[iq_index].Im;
                    if (markerNumber >= 1)
                    {
                        // Example: with only Marker2 present, sample j writes 0 at 2j and
                        // Marker2's value at 2j + 1.
                        iMark[j * markerNumber] = Marker[0]?(byte)iq_wave.waveformData.Marker1[iq_index]: (byte)0;
                        if (markerNumber >= 2)
                        {
                            iMark[j * markerNumber + 1] = Marker[1]?(byte)iq_wave.waveformData.Marker2[iq_index]: (byte)0;
                            if (markerNumber >= 3)
                            {
                                iMark[j * markerNumber + 2] = Marker[2]?(byte)iq_wave.waveformData.Marker3[iq_index]:(byte)0;
                                if (markerNumber >= 4)
                                {
                                    iMark[j * markerNumber + 3] = Marker[3]?(byte)iq_wave.waveformData.Marker4[iq_index]: (byte)0;
                                }
                            }
                        }
                    }
                    iq_index++;
                }

                // The final argument is true only for the last block, marking the end of the
                // stream.
                sfile.Stream(iReal, iImag, iMark, 0, sampleInBlock, i == blocks - 1);

                iReal = null;
                iImag = null;
                iMark = null;

                CallServiceRequest("PROGRESS_BAR", "UPDATE", i + 1);
            }
            // Resets the progress bar once all blocks are streamed.
            CallServiceRequest("PROGRESS_BAR", "INIT", 0);
            return true;
        }

    }
}
