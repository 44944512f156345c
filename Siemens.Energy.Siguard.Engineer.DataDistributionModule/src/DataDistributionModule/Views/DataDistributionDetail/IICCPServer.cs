/*
 * Declares the view contracts for ICCP server pages. The first view takes values keyed by an
 * ICCPServerPresenter.ICCP_FIELDS entry plus a label, shown or added. The event-object and object
 * list views each have an init call, a tooltip switch, per-row show calls and a Sort. The OPC view
 * shows server data and measurements by numeric id.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    public interface IICCPServer
    {
        void ShowInit(string what);
        void EggPtr();
        void ResetEggPtr();

        /// <summary>
        /// ShowValue and AddValue take the same field key, label and value, so one field can be
        /// shown or appended.
        /// </summary>
        void ShowValue(ICCPServerPresenter.ICCP_FIELDS c, string what, string value);
        void ShowName4ALL(string name);

        void AddValue(ICCPServerPresenter.ICCP_FIELDS c, string what, string value);
    }

    public interface IICCPServerEventObjects
    {
        void EggPtr();
        void ResetEggPtr();
        void ShowInit();

        void ShowTooltip(bool yn);
        /// <summary>
        /// This overload describes an event object by name and ICCP data type, with a unique ID
        /// that identifies the row.
        /// </summary>
        void ShowICCPServerEventObject(
            string objectName
            , PDP_CONFIG.tICCPDataType iccpDataType
            , bool @global
            , int uniqueID4Object
            );

        /// <summary>
        /// This overload describes the object by element type, key kind and reference ID, keeping
        /// the same unique ID parameter as the other overload.
        /// </summary>
        void ShowICCPServerEventObject(
              bool invert                   // check Logic
            , PDP_CONFIG.tElementType etype // measurement, Calculation etc
            , PDP_CONFIG.tIncidenceKey ekey // Id or Name...
            , long   refID //  UInt32 ID or Name
            , string father
            , string name
            , int uniqueID4Object
            );

        void Sort();
    }

    public interface IICCPServerObjects
    {
        void EggPtr();
        void ResetEggPtr();
        void ShowInit();

        void ShowTooltip(bool yn);
        /// <summary>
        /// Scaling arrives as float slope and offset, with separate invert and global flags.
        /// </summary>
        void ShowICCPServerObject(
              string name
            , string refID
            , string refType
            , ICCP_1stPage_FLAGS flags
            , float slope
            , float offset
            , bool invert
            , bool @global
            );

        // addded to have info on the main page...
        void ShowFather_aka_Headline_1stPage(
              string refID
            , ICCP_1stPage_FLAGS flags
            );

        void Sort();
    }

    public interface IOPC
    {
        void ShowInit(bool visible);
        void ShowTooltip(bool yn);

        /// <summary>
        /// Measurements are referenced only by int id, not by name.
        /// </summary>
        void ShowMeasurement(int id
            , bool invert // logic 
            );

        void ShowServerData(
            string name, string port, string name4all
            );
    }
}
