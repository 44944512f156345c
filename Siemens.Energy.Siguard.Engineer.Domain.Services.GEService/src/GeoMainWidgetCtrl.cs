/*
 * Reads and writes the camera of the instance passed in, translating between its ICameraInfoGE and
 * the IxGeoCameraData used by callers. A null instance, or one cleared by Dispose, makes GetCamera
 * return a GeoCameraData with default field values and makes SetCamera do nothing.
 */
using System;
using EARTHLib;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// The map of the running Google Earth: its camera. Without a started Google Earth the camera is
	/// the default one.
	/// </summary>
	public class GeoMainWidgetCtrl : IxGeoMainWidgetCtrl, IxGeoSelectionCtrl, IDisposable
	{
		private GeoConfig m_Config;
		private GoogleEarthInstance m_Instance;

		public GeoMainWidgetCtrl(GeoConfig config, GoogleEarthInstance instance)
		{
			m_Config = config;
			m_Instance = instance;
		}

		public IxGeoCameraData GetCamera()
		{
			GeoCameraData data = new GeoCameraData();
			if (m_Instance != null)
			{
				// Each camera field is copied one by one into the new data object.
				ICameraInfoGE camera = m_Instance.GetCamera();
				data._latitude = camera.Latitude;
				data._longitude = camera.Longitude;
				data._altitude = camera.Altitude;
				data._altitudeMode = camera.AltitudeMode;
				data._heading = camera.Heading;
				data._tilt = camera.Tilt;
				data._range = camera.Range;
			}
			return data;
		}

		public void SetCamera(IxGeoCameraData data)
		{
			if (m_Instance != null)
			{
				// A fresh CameraInfoGE is filled from data and handed over whole, rather than
				// changing the current camera field by field.
				ICameraInfoGE camera = new CameraInfoGE();
				camera.Latitude = data.Lat;
				camera.Longitude = data.Lon;
				camera.Altitude = data.Alt;
				camera.AltitudeMode = data.AltMode;
				camera.Heading = data.Head;
				camera.Tilt = data.Tilt;
				camera.Range = data.Range;
				m_Instance.SetCamera(camera);
			}
		}

		public void Dispose()
		{
			// Only drops the reference; afterwards the class behaves as if no instance had been
			// given.
			m_Instance = null;
		}
	}
}
