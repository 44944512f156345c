using System;
using System.Linq;
using System.Reflection;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using PDP_CONFIG;
using System.Globalization;
using System.Net;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Deep-copies and resizes configuration objects by reflection. The static counters below carry
    /// state between calls, so copies are not thread-safe and one copy's counts can affect the
    /// next.
    /// </summary>
    public static class HCloner
    {
        /// <summary>
        /// Each counter holds the highest used index for one array type, -1 meaning none is set.
        /// Process copies index 0 through the counter, so a counter of 4 copies five elements.
        /// </summary>
        private static int NoPMUDevs = -1;
        private static int NoPDCServers = -1;
        private static int NoMeasurements = -1;
        private static int NoSites = -1;
        private static int NoCalculations = -1;
        private static int NoApplicationResults = -1;
        private static int NoFunctions = -1;
        private static int NoNoseCurves = -1;
        private static int NoPSRs = -1;
        private static int NoISDs = -1;
        /// <summary>
        /// NoPMUs, NoPMUServers and NoMeasurementChannels are set while a PMUDev, PDCServer or
        /// PMUServer is being copied. That object's own array field is copied afterwards using the
        /// count just stored.
        /// </summary>
        private static int NoPMUs = -1;
        private static int NoPMUServers = -1;
        private static int NoMeasurementChannels = -1;

        /// <summary>
        /// Returns a new array of the same element type, keeping the first min(old, new) elements.
        /// Resizing 5 to 3 keeps 3; resizing 3 to 5 leaves 2 default slots. A null oldArray throws.
        /// </summary>
        public static System.Array ResizeArray(System.Array oldArray, int newSize)
        {
            int oldSize = oldArray.Length;
            System.Type elementType = oldArray.GetType().GetElementType();
            System.Array newArray = System.Array.CreateInstance(elementType,
                newSize);
            int preserveLength = System.Math.Min(oldSize, newSize);
            if (preserveLength > 0)
                System.Array.Copy(oldArray, newArray, preserveLength);
            return newArray;
        }

        /// <summary>
        /// Returns a copy one shorter with the element at index dropped. For a length of 5 and an
        /// index of 2, elements 0-1 and 3-4 are kept. The index must be within 0..Length-1, and an
        /// empty source throws because the new length would be -1.
        /// </summary>
        public static T[] RemoveAt<T>(T[] source, int index)
        {
            T[] dest = new T[source.Length - 1];
            if (index > 0)
                Array.Copy(source, 0, dest, 0, index);

            if (index < source.Length - 1)
                Array.Copy(source, index + 1, dest, index, source.Length - index - 1);

            return dest;
        }
        /// <summary>
        /// Like ResizeArray but typed. Copies min(source.Length, new_size) elements, so an empty
        /// source yields an all-default array of new_size.
        /// </summary>
        public static T[] ResizeMe<T>(this T[] source, int new_size)
        {
            T[] dest = new T[new_size];
            if (Enumerable.Count<T>(source) > 0)
            {
                Array.Copy(source, 0, dest, 0,
                  Math.Min(source.Length, new_size));
            }
            return dest;
        }

        /// <summary>
        /// Deep Copy the given object. Depends on the object all child object need to be cloneable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">is the object to be cloned</param>
        /// <returns>Cloned object</returns>
        public static T DeepCopy<T>(this T obj)
        {
            // A null argument is reported but not rejected. Process then returns null, so callers
            // get default(T).
            try
            {
                if (obj==null)
                {
                    ErrorInfoHandler.Show(" Object cannot be null ", "DeepCopy");
                }
                return (T)Process(obj);
            }
            catch (Exception ex)
            {
                // Reports the error and rethrows, so the caller still sees the exception.
                ErrorInfoHandler.Show(ex.Message+ex.StackTrace," DeepCopy ");
                throw;
            }

        }

        /// <summary>
        /// Create a copy of IConfigData object by copy the data by value
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IConfigData TurboCopy(IConfigData obj)
        {
            // Stays null if DeepCopy yields null, which happens when Process meets an unknown
            // type.
            IConfigData cfg = null;
            try
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("Object cannot be null");
                }

                // The top-level counts must be loaded before copying, because Process uses them to
                // trim the matching arrays. NoSites is not set here and keeps whatever value an
                // earlier ISD copy left.
                NoPMUDevs = obj.NoPMUDevs;
                NoPDCServers = obj.NoPDCServers;
                NoMeasurements = obj.NoMeasurements;
                NoCalculations = obj.NoCalculations;
                NoApplicationResults = obj.NoApplicationResults;
                NoFunctions = obj.NoFunctions;
                NoNoseCurves = obj.NoNoseCurves;
                NoPSRs = obj.NoPSRs;
                NoISDs = obj.NoISDs;

                cfg = HCloner.DeepCopy(obj);
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message+ex.StackTrace," TurboCopy ");
                throw;
            }

            return cfg;

        }

        /// <summary>
        /// Loads the top-level counts of obj as TurboCopy does, without copying it, so that a
        /// following DeepCopy of one of its arrays copies the slots obj uses.
        /// </summary>
        public static void LoadCounts(IConfigData obj)
        {
            NoPMUDevs = obj.NoPMUDevs;
            NoPDCServers = obj.NoPDCServers;
            NoMeasurements = obj.NoMeasurements;
            NoCalculations = obj.NoCalculations;
            NoApplicationResults = obj.NoApplicationResults;
            NoFunctions = obj.NoFunctions;
            NoNoseCurves = obj.NoNoseCurves;
            NoPSRs = obj.NoPSRs;
            NoISDs = obj.NoISDs;
        }



        /// <summary>
        /// Recursive reflection copy. Strings and value types without array fields are returned
        /// as-is. Classes are rebuilt with a parameterless constructor and field-by-field copies.
        /// Any exception is reported and rethrown.
        /// </summary>
        private static object Process(object obj)
        {
            try
            {
                bool hasArrayField = false;

                if (obj == null)
                    return obj;
                Type t = obj.GetType();

                if (t == typeof(string))

                    return obj;

                // The statistic container is matched by its full type name and copied by hand.
                // Every item must be a PDP_CONFIGStatisticObjectsStatisticAnalog, or the cast
                // fails.
                if (t.ToString() == "PDP_CONFIG.PDP_CONFIGStatisticObjects")
                {
                    PDP_CONFIGStatisticObjects newObj = new PDP_CONFIGStatisticObjects();
                    PDP_CONFIGStatisticObjects myobj = (PDP_CONFIGStatisticObjects)obj;
                    if (myobj.Items != null)
                    {
                        newObj.Items = new PDP_CONFIGStatisticObjectsStatisticAnalog[Enumerable.Count<tTypifiedMeasurement>(myobj.Items)];
                        int i = 0;
                        foreach (tTypifiedMeasurement stat in myobj.Items)
                        {
                            PDP_CONFIGStatisticObjectsStatisticAnalog satAn = (PDP_CONFIGStatisticObjectsStatisticAnalog)stat;
                            PDP_CONFIGStatisticObjectsStatisticAnalog newSatAn = new PDP_CONFIGStatisticObjectsStatisticAnalog();
                            newSatAn.archive = satAn.archive;
                            newSatAn.id = satAn.id;
                            newSatAn.name = satAn.name;
                            newSatAn.refUnitTypeID = satAn.refUnitTypeID;
                            newSatAn.unitMultiplier = satAn.unitMultiplier;
                            // Goes through DeepCopy, so each element of Items is copied by
                            // Process.
                            newSatAn.Items = satAn.Items != null ? DeepCopy(satAn.Items) : null;
                            newObj.Items[i] = newSatAn;
                            i++;

                        }
                    }
                    return newObj;
                }

                // A struct is only copied field by field when it holds an array. Otherwise boxing
                // has already produced an independent copy.
                if (t.IsValueType)
                {

                    try
                    {
                        // Hack for PSRs. struct cannot execute GetFields....
                        if (t.FullName.ToString().IndexOf("Siemens.Energy.Siguard.Engineer.Common.Interfaces.PSR") >= 0)
                            return obj;

                        FieldInfo[] fieldInfosStruct = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        foreach (var item in fieldInfosStruct)
                        {
                            object tempObj = item.GetValue(obj);
                            // Fields whose name contains IDConfigData are never copied, in structs
                            // or in classes. The copy keeps whatever the new instance's
                            // constructor gives them.
                            if (item.Name.IndexOf("IDConfigData") >= 0)
                                continue;
                            if (tempObj != null && tempObj.GetType() != null && tempObj.GetType().IsArray)
                            {
                                hasArrayField = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorInfoHandler.Show(ex.Message+ex.StackTrace, " DeepCopy ");
                        throw;
                    }

                    if (!hasArrayField)
                        return obj;

                    // Activator needs a parameterless constructor, which every struct has.
                    object retval1 = Activator.CreateInstance(obj.GetType());
                    FieldInfo[] fieldInfosStruct1 = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    foreach (var item in fieldInfosStruct1)
                    {
                        object fieldValue = item.GetValue(obj);
                        if (item.Name.IndexOf("IDConfigData") >= 0)
                            continue;
                        if (fieldValue != null)
                            item.SetValue(retval1, Process(fieldValue));
                    }
                    return retval1;
                }
                else if (t.IsArray)
                {

                    // Type.GetType by name only resolves types in mscorlib or this assembly.
                    // Otherwise it returns null and CreateInstance throws, which is reported and
                    // rethrown. Jagged or multi-dimensional names are not reduced to the element
                    // type.
                    Type typeArrayElement = Type.GetType(t.FullName.Replace("[]", string.Empty));

                    //#1 Copy Data type from t

                    //#2 How many element in the Array
                    Array tarr = obj as Array;
                    Array newTarr = null;
                    try
                    {
                        // The new array always has the source length. Only the first cnt slots are
                        // filled, and the rest stay null or default.
                        newTarr = Array.CreateInstance(typeArrayElement, tarr.Length);

                    }
                    catch (Exception ex)
                    {
                        ErrorInfoHandler.Show(ex.Message, "HCloner.DeepCopy:" + t.Name + ex.StackTrace.ToString());
                        throw;
                    }
                    int cnt = -1;
                    int zeroValue = 0;
                    // Element type names in this list are copied only up to their stored count
                    // plus one. With a count of -1, none are copied. Other types copy the full
                    // length. A count at or above the length would make GetValue throw.
                    switch (typeArrayElement.Name)
                    {
                        case "PDCServer":
                            if (NoPDCServers != -1)
                            {
                                cnt = NoPDCServers + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "PMUServer":
                            if (NoPMUServers != -1)
                            {
                                cnt = NoPMUServers + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "PMUServerMC":
                            if (NoMeasurementChannels != -1)
                            {
                                cnt = NoMeasurementChannels + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "NoseCurve":
                            if (NoNoseCurves != -1)
                            {
                                cnt = NoNoseCurves + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "PMUDev":
                            if (NoPMUDevs != -1)
                            {
                                cnt = NoPMUDevs + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "PMU":
                            if (NoPMUs != -1)
                            {
                                cnt = NoPMUs + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "Calculation":
                            if (NoCalculations != -1)
                            {
                                cnt = NoCalculations + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "ApplicationResult":
                            if (NoApplicationResults != -1)
                            {
                                cnt = NoApplicationResults + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "Func":
                            if (NoFunctions != -1)
                            {
                                cnt = NoFunctions + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "PSR":
                            if (NoPSRs != -1)
                            {
                                cnt = NoPSRs + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "ISD":
                            if (NoISDs != -1)
                            {
                                cnt = NoISDs + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "SSite":
                            if (NoSites != -1)
                            {
                                cnt = NoSites + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        case "Measurement":
                            if (NoMeasurements != -1)
                            {
                                cnt = NoMeasurements + 1;
                            }
                            else
                            {
                                cnt = zeroValue;
                            }
                            break;
                        default:
                            cnt = tarr.Length;
                            break;
                    }

                    // Each element is copied recursively, so nested counters may change during
                    // this loop.
                    for (int i = 0; i < cnt; i++)
                    {
                        newTarr.SetValue(Process(tarr.GetValue(i)), i);
                    }

                    // newTarr already has the target type, so this returns it unchanged.
                    return Convert.ChangeType(newTarr, obj.GetType(), CultureInfo.InvariantCulture);
                }
                else if (t.IsClass)
                {
                    object retval = null;
                    switch (t.Name)
                    {
                        // The device's NoPMUs is stored before its fields are copied. That is what
                        // limits the PMU array copied below it.
                        case "PMUDev":
                            PMUDev p = obj as PMUDev;
                            if (p != null)
                            {
                                NoPMUs = p.NoPMUs;
                            }
                            else
                            {
                                NoPMUs = -1;
                            }
                            retval = Activator.CreateInstance(obj.GetType());
                            break;
                        case "PDCServer":
                            PDCServer pdcServer = obj as PDCServer;
                            if (pdcServer != null)
                            {
                                NoPMUServers = pdcServer.NoPMUServers;
                            }
                            else
                            {
                                NoPMUServers = -1;
                            }
                            retval = Activator.CreateInstance(obj.GetType());
                            break;
                        case "PMUServer":
                            PMUServer pmuServer = obj as PMUServer;
                            if (pmuServer != null)
                            {
                                NoMeasurementChannels = pmuServer.NoMeasurementChannels;
                            }
                            else
                            {
                                NoMeasurementChannels = -1;
                            }
                            retval = Activator.CreateInstance(obj.GetType());
                            break;
                        case "ISD":
                            ISD isd = obj as ISD;
                            if (isd != null)
                            {
                                NoSites = isd.NoSites;
                            }
                            else
                            {
                                NoSites = -1;
                            }
                            retval = Activator.CreateInstance(obj.GetType());
                            break;
                        // Mono holds IPAddress.None, Any and Loopback in this read-only subclass, whose
                        // fields (those of IPAddress) the loop below does not reach: a plain copy.
                        case "ReadOnlyIPAddress":
                            return new System.Net.IPAddress(((System.Net.IPAddress)obj).GetAddressBytes());
                        case "IPAddress":
                            // IPAddress has no parameterless constructor. Its long overload is
                            // used with 0, and the private fields are then overwritten by the
                            // reflection loop below.
                            retval = Activator.CreateInstance(obj.GetType(), 0);
                            break;
                        default:
                            try
                            {
                                retval = Activator.CreateInstance(obj.GetType());
                            }
                            catch (Exception ex)
                            {
                                ErrorInfoHandler.Show(ex.Message, "HCloner.DeepCopy:" + t.Name + ex.StackTrace.ToString());
                                throw;
                            }
                            break;
                    }


                    // Every instance field, public and private, is copied. Null fields are skipped
                    // and stay at their constructor defaults.
                    FieldInfo[] fieldInfos = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    foreach (var item in fieldInfos)
                    {
                        try
                        {
                            object fieldValue = item.GetValue(obj);
                            if (item.Name.IndexOf("IDConfigData") >= 0)
                                continue;
                            // Skipping null keeps the constructor's value. A PMUDev created
                            // without arguments still holds 100 new PMU objects in that case.
                            if (fieldValue == null)
                                continue;
                            item.SetValue(retval, Process(fieldValue));
                        }
                        catch (Exception ex)
                        {
                            ErrorInfoHandler.Show(ex.Message, "HCloner.DeepCopy: " + item.Name + ex.StackTrace.ToString());
                            throw;
                        }
                    }
                    return retval;
                }
                else
                {
                    ErrorInfoHandler.Show("unknown type", "DeepCopy");
                    // Reached for pointer-like types that are neither value, array nor class.
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message.ToString()+ex.StackTrace.ToString(),"Process");
                // Errors are reported and rethrown, so a failed nested copy stops the outer copy.
                throw;
            }
        }



    }
}
