/*
 * Converts between Ink strokes and an InkML document held by one InkInterpreter. For writing,
 * SetDescription adds a writer-and-device annotation, each AddStrokes call adds one traceGroup
 * holding a question annotation and one trace per kept stroke, and SaveInkML writes the file. For
 * reading, LoadInkML rebuilds Ink objects per question and answer type and refills the user
 * fields, while LoadXMLQuestion reads a list of question IDs. Stroke timing travels through
 * extended properties keyed by GuidInstance, so GuidInstanceInit must have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Ink;

using InkML;
using System.Globalization; 

namespace InkCollection
{
    public class InkCollectUtils
    {
        private InkInterpreter inkmlInterpreter;
        /// <summary>
        /// Numbers trace groups "tg_0", "tg_1" and so on; it advances once per AddStrokes call and
        /// is never reset.
        /// </summary>
        private int traceGroupID;
        /// <summary>
        /// Numbers traces within the current group and is reset by AddTraces, so trace ids read
        /// "tr_&lt;group&gt;_&lt;n&gt;".
        /// </summary>
        private int traceID;

        public InkCollectUtils()
        {
            this.inkmlInterpreter = new InkInterpreter();
            this.traceGroupID = 0;
        }

        /// <summary>
        /// Adds one trace per non-deleted stroke, with times measured from the group's first timed
        /// stroke, plus the X, Y and NormalPressure packet columns. Any exception ends the loop
        /// with no message, and traces already added stay in the group.
        /// </summary>
        private void AddTraces(TraceGroup traceGroup, Strokes traces)
        {
            this.traceID = 0;

            try
            {
                Trace trace;
                Stroke stroke;

                // first TP, this time is 0. Get start time for all stroke and substract this value
                
                DateTime firstStrokeStartTimeInTG = DateTime.MinValue;

                for (int iStrokes = 0; iStrokes < traces.Count; iStrokes++)
                {
                    stroke = traces[iStrokes];
                    // Skipped strokes use up no trace number, so the ids of kept strokes stay
                    // consecutive.
                    if (stroke.Deleted)
                        continue;

                    Guid[] properties = stroke.PacketDescription;

                    trace = new Trace(this.inkmlInterpreter.Defs, "tr_" + this.traceGroupID + "_" + this.traceID);

                    // Timing is written only when both the start and end properties exist;
                    // otherwise the trace keeps its default timing fields.
                    if (stroke.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_START_GUID))
                        && stroke.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_END_GUID)))
                    {

                        DateTime strokeStartTime = (DateTime)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_START_GUID)].Data;
                        DateTime strokeEndTime = (DateTime)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_END_GUID)].Data;

                        // The first stroke that is kept and timed sets the reference.
                        if (firstStrokeStartTimeInTG == DateTime.MinValue)
                        {
                            firstStrokeStartTimeInTG = strokeStartTime; 
                        }

                        // For example, if the first timed stroke starts at 10:00:00.000 and a
                        // later one runs from 10:00:01.250 to 10:00:02.000, the later one gets
                        // TimeOffset 1250 and Duration 750, and the first gets offset 0. The int
                        // casts drop fractions of a millisecond.
                        TimeSpan strokeDuration = new TimeSpan(strokeEndTime.Ticks - strokeStartTime.Ticks);

                        trace.Duration = (int)strokeDuration.TotalMilliseconds;
                        trace.TimeOffset = (int)new TimeSpan(strokeStartTime.Ticks - firstStrokeStartTimeInTG.Ticks).TotalMilliseconds;
                        trace.TimeStart = strokeStartTime;
                        trace.TimeEnd = strokeEndTime;

                        // A missing digitizer, deleted flag or delete time leaves the trace's default.
                        if (stroke.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_DIGITIZER)))
                            trace.DigitizerInfo = (string)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_DIGITIZER)].Data;

                        if (stroke.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_IS_DELETED)))
                            trace.IsDeleted = (bool)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data;

                        // The delete time is read only when the trace is flagged as deleted.
                        if (trace.IsDeleted && stroke.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_DELETE_TIME)))
                        {
                            trace.TimeDelete = (DateTime)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_DELETE_TIME)].Data;
                        }
                    }

                    // Every packet column in the stroke's description is fetched, but only X, Y
                    // and NormalPressure are kept, under the names "X", "Y" and "NP" that
                    // LoadStroke reads back.
                    for (int i = 0; i < properties.Length; i++)
                    {
                        ArrayList packetValues = new ArrayList(stroke.GetPacketValuesByProperty(properties[i]));
                        if (properties[i] == PacketProperty.X)
                            trace.SetTraceDataDecimal("X", packetValues);
                        else if (properties[i] == PacketProperty.Y)
                            trace.SetTraceDataDecimal("Y", packetValues);
                        else if (properties[i] == PacketProperty.NormalPressure)
                            trace.SetTraceDataDecimal("NP", packetValues);
                    }

                    traceGroup.AddTrace(trace);
                    this.traceID++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each call adds one traceGroup "tg_&lt;n&gt;" whose annotation holds the question and the
        /// answer type. LoadInkML later files the group by these values and accepts only
        /// "LongAnswer" and "ShortAnswer".
        /// </summary>
        public void AddStrokes(Ink inkObject, string groundTruth, string answerType)
        {
            TraceGroup traceGroup = new TraceGroup(this.inkmlInterpreter.Defs, "tg_" + this.traceGroupID);

            AnnotationXML annoXML = new AnnotationXML();
            annoXML.AddProperty("Question", groundTruth);
            annoXML.AddProperty("AnswerType", answerType);
            traceGroup.AddAnnotationXML(annoXML);   

            this.AddTraces(traceGroup, inkObject.Strokes);

            // The group goes to the interpreter only after all its traces have been added.
            inkmlInterpreter.ParseInk(traceGroup);
            this.traceGroupID++;           
        }

        /// <summary>
        /// Emits one annotation: the description pairs in file order, then the writer fields, then
        /// the device's attribute list, then each tablet's details under the same device name.
        /// </summary>
        public void SetDescription(UserInformation uInfo, DescriptionInfo descriptionInfo, DeviceInfo deviceInfo)
        {
            AnnotationXML annoXMLDesc = new AnnotationXML();

            // Add Description info
            for (int i = 0; i < descriptionInfo.diAttribute.Count; i++)
            {
                annoXMLDesc.AddProperty(descriptionInfo.diAttribute[i], descriptionInfo.diValue[i]);
            }

            // Add user info
            annoXMLDesc.AddProperty("Writer_ID", uInfo.userID);
            annoXMLDesc.AddProperty("Age", uInfo.age.ToString() );
            // Any hand other than Left is written as "Right".
            annoXMLDesc.AddProperty("Writing_Hand", (uInfo.writingHand == HandType.Left) ? "Left" : "Right");
            annoXMLDesc.AddProperty("Occupation", uInfo.academicLevel);
            annoXMLDesc.AddProperty("Year", uInfo.thYear);
            annoXMLDesc.AddProperty("Native_Language", uInfo.nativeLanguage);
            CultureInfo provider = CultureInfo.InvariantCulture;
            // This pattern must match the ParseExact pattern in LoadInkML; otherwise reading the
            // file falls back to defaults.
            annoXMLDesc.AddProperty("Create_Time", uInfo.createTime.ToString("yyyy/MM/dd HH:mm:ss.fff zzz", provider));

            // Add device info
            annoXMLDesc.AddDeviceProperty("Device", deviceInfo.deviceName, deviceInfo.dInfoAttribute, deviceInfo.dInfoValue); 
            for (int i = 0; i < deviceInfo.childNodes.Count; i++)
            {
                annoXMLDesc.AddDeviceDetails("Device", deviceInfo.deviceName, deviceInfo.childNodes[i].dTabletAttribute, deviceInfo.childNodes[i].dTabletValue);
            }

            inkmlInterpreter.ParseInk(annoXMLDesc);
        }

        public void SaveInkML(string outputFileName)
        {
            inkmlInterpreter.SaveInk(outputFileName);
        }

        /// <summary>
        /// Rebuilds one Ink stroke from a trace's X, Y and optional NP columns, interleaving them
        /// per point in the order the packet description lists them.
        /// </summary>
        private void LoadStroke(Ink inkPage, Trace inkmlTrace)
        {
            ArrayList xPoints = inkmlTrace.GetTraceData("X");
            ArrayList yPoints = inkmlTrace.GetTraceData("Y");
            ArrayList pressure = inkmlTrace.GetTraceData("NP");

            TabletPropertyDescriptionCollection properties = new TabletPropertyDescriptionCollection();
            TabletPropertyMetrics xMetric = new TabletPropertyMetrics();
            xMetric.Maximum = Int32.MaxValue;
            properties.Add(new TabletPropertyDescription(PacketProperty.X, xMetric));

            TabletPropertyMetrics yMetric = new TabletPropertyMetrics();
            yMetric.Maximum = Int32.MaxValue;
            properties.Add(new TabletPropertyDescription(PacketProperty.Y, yMetric));

            if (inkmlTrace.GetTraceData("NP") != null && inkmlTrace.GetTraceData("NP").Count > 0)
                properties.Add(new TabletPropertyDescription(PacketProperty.NormalPressure, new TabletPropertyMetrics()));

            // The array holds two ints per X point plus one per pressure value. Three points with
            // pressure give 9 ints laid out x0,y0,p0,x1,y1,p1,…, and without pressure 6 ints
            // x0,y0,x1,y1,…. The loops run on the X count, so Y and NP need at least that many
            // entries.
            int[] data = new int[inkmlTrace.GetTraceData("X").Count * 2 + ( (inkmlTrace.GetTraceData("NP") == null) ? 0 : inkmlTrace.GetTraceData("NP").Count)];


            if (inkmlTrace.GetTraceData("NP") != null && inkmlTrace.GetTraceData("NP").Count > 0)
            {
                for (int i = 0; i < inkmlTrace.GetTraceData("X").Count; i++)
                {
                    data[i * 3] = Convert.ToInt32(xPoints[i]);
                    data[i * 3 + 1] = Convert.ToInt32(yPoints[i]);
                    data[i * 3 + 2] = Convert.ToInt32(pressure[i]);
                }
            }
            else
            {
                for (int i = 0; i < inkmlTrace.GetTraceData("X").Count; i++)
                {
                    data[i * 2] = Convert.ToInt32(xPoints[i]);
                    data[i * 2 + 1] = Convert.ToInt32(yPoints[i]);
                }
            }

            // Create a stroke from the packet data
            Stroke stroke = inkPage.CreateStroke(data, properties);
            stroke.DrawingAttributes = new DrawingAttributes();

            // Timing, deletion and digitizer data are reattached under the GuidInstance keys, so
            // AddTraces can read them again when this ink is saved.
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_START_GUID), inkmlTrace.TimeStart);
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_END_GUID), inkmlTrace.TimeEnd);
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DURATION), inkmlTrace.Duration);
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_TIME_OFF_SET), inkmlTrace.TimeOffset);

            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), inkmlTrace.IsDeleted);
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), inkmlTrace.TimeDelete);

            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DIGITIZER), inkmlTrace.DigitizerInfo);

            inkPage.Strokes.Add(stroke);
        }

        // Loads example inkml files for a QuestionSet
        public void LoadInkML(string inputFileName, UserInformation uInfo, ref List<string> QuestionIDFromFile, List<Ink> inkObject_LongAnswer, List<Ink> inkObject_ShortAnswer) 
        {
            // clear Ink object list
            inkObject_LongAnswer.Clear();
            // Both Ink lists are emptied but QuestionIDFromFile is not, so IDs already in it keep
            // their positions and new ones are appended after them.
            inkObject_ShortAnswer.Clear();
            inkmlInterpreter.LoadInkFile(inputFileName);

            List<InkElement>.Enumerator inkElements = inkmlInterpreter.Ink.GetInkElements();
            while (inkElements.MoveNext())
            {
                InkElement t = inkElements.Current;

                //TraceGroup
                if (t.TagName.Equals("traceGroup"))
                {
                    string AnswerType = "";
                    string QuestionID = "";

                    // Each traceGroup becomes one new Ink. If a group carries several annotations,
                    // the last Question and AnswerType read are the ones used.
                    Ink inkPage = new Ink();
                    foreach (InkElement inTg in (t as TraceGroup))
                    {
                        if (inTg.TagName.Equals("trace"))
                        {
                            LoadStroke(inkPage, inTg as Trace);
                        }
                        if (inTg.TagName.Equals("annotationXML"))
                        {
                            QuestionID = (inTg as AnnotationXML).GetProperty("Question");
                            AnswerType = (inTg as AnnotationXML).GetProperty("AnswerType");
                        }
                    }

                    // add questionID to a new list -> QuestionIDFromFile
                    if (!QuestionIDFromFile.Contains(QuestionID))
                        QuestionIDFromFile.Add(QuestionID);

                    // add Ink object to the Ink object list
                    if (AnswerType == "LongAnswer")
                    {
                        // Pads the list with empty Ink until the slot index equals the question's
                        // index in QuestionIDFromFile. With IDs [q1, q2] and an empty list, a q2
                        // group adds two Ink objects and replaces the one at index 1. A later
                        // group with the same question and type replaces that slot again.
                        while (inkObject_LongAnswer.Count < QuestionIDFromFile.IndexOf(QuestionID) + 1)
                        {
                            inkObject_LongAnswer.Add(new Ink());
                        }
                        inkObject_LongAnswer[QuestionIDFromFile.IndexOf(QuestionID)] = inkPage;
                    }
                    else if (AnswerType == "ShortAnswer")
                    {
                        while (inkObject_ShortAnswer.Count < QuestionIDFromFile.IndexOf(QuestionID) + 1)
                        {
                            inkObject_ShortAnswer.Add(new Ink());
                        }
                        inkObject_ShortAnswer[QuestionIDFromFile.IndexOf(QuestionID)] = inkPage;
                    }
                    else
                    {
                        // A group with any other answer type is dropped, though its question ID
                        // has already been recorded.
                        Console.WriteLine("answerType == {0} is wrong at questionID {1}", AnswerType, QuestionID);
                    }

                }

                //AnnotationXML
                if (t.TagName.Equals("annotationXML"))
                {
                    // Writer_ID is read before the try block, so it survives a failed parse of the
                    // other fields.
                    uInfo.userID = (t as AnnotationXML).GetProperty("Writer_ID");
                    try
                    {
                        uInfo.age = int.Parse((t as AnnotationXML).GetProperty("Age"));
                        uInfo.writingHand = ((t as AnnotationXML).GetProperty("Writing_Hand") == "Left") ? HandType.Left : HandType.Right;
                        uInfo.academicLevel = (t as AnnotationXML).GetProperty("Occupation");
                        uInfo.thYear = (t as AnnotationXML).GetProperty("Year");
                        uInfo.nativeLanguage = (t as AnnotationXML).GetProperty("Native_Language");

                        CultureInfo provider = CultureInfo.InvariantCulture;
                        uInfo.createTime = DateTime.ParseExact((t as AnnotationXML).GetProperty("Create_Time"), "yyyy/MM/dd HH:mm:ss.fff zzz", provider);
                    }
                    catch
                    {
                        // Any failure among age, hand, occupation, year, language or create time
                        // resets all of them to defaults, even fields parsed before the failure,
                        // and shows one warning per such annotation.
                        uInfo.age = 0;
                        uInfo.writingHand = uInfo.dominantHand;
                        uInfo.academicLevel = "unknown";
                        uInfo.thYear = "unknown";
                        uInfo.nativeLanguage = "unknown";
                        uInfo.createTime = DateTime.Now;

                        System.Windows.Forms.MessageBox.Show("Your InkML file is old version...", "Old file version", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// Reads question IDs from every top-level annotation: NumQuestion gives the count N, and
        /// question_1 through question_N are appended in order. An unreadable count shows a warning
        /// and returns, keeping any IDs added from earlier annotations.
        /// </summary>
        public void LoadXMLQuestion(string inputfile, List<string> QuestionID) 
        {
            inkmlInterpreter.LoadInkFile(inputfile);
            int questions; int i;
            List<InkElement>.Enumerator inkElements = inkmlInterpreter.Ink.GetInkElements();
            while (inkElements.MoveNext())
            {
                InkElement t = inkElements.Current;

                //AnnotationXML
                questions = 0;
                if (t.TagName.Equals("annotationXML"))
                {
                    if (!int.TryParse((t as AnnotationXML).GetProperty("NumQuestion"), out questions))
                    {
                        System.Windows.Forms.MessageBox.Show("Fail to load question file. Cannot read the number of questions.", "XMLRead Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    for (i = 1; i <= questions; i++)
                    {
                        QuestionID.Add((t as AnnotationXML).GetProperty("question_" + i));
                    }
                }
            }
        }
    }
}
