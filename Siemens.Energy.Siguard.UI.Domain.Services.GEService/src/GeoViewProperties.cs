using System;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
   //Properties of an GeoViewObject
   public class GeoViewProperties : GeoItemProperties, IxGeoViewProperties
   {
      private string _NetworkLink;

      private bool _isPushing;
      private bool _showChildren;
      /// <summary>
      /// New views are threaded unless set otherwise.
      /// </summary>
      private bool _threaded = true;

      private string _href = "";

      public GeoViewProperties()
      {

      }

      public GeoViewProperties(IxGeoViewProperties properties)
         : base(properties)
      {
         _isPushing = properties.Pushing;
         _showChildren = properties.ShowChildrenList;
         _href = properties.Href;
         string link = properties.NetworkLink;
         if (_href != null && !string.IsNullOrEmpty(link) && _href.EndsWith(link, StringComparison.Ordinal))
            _href = _href.Substring(0, _href.Length - link.Length);
         _NetworkLink = properties.NetworkLink;
         _threaded = properties.Threaded;
      }

      //indicates whether the children of an item are children of a NetworkLink (Geo Viewer view property "folder", boolean)
      public virtual bool Pushing
      {
         set { _isPushing = value; }
         get { return _isPushing; }
      }

      //if true, means that both a NetworkLink and its children exist in the same view (geo viewer view property) "begin_end", 0, means "hide children", 1 means "show children")
      public virtual bool ShowChildrenList
      {
         set { _showChildren = value; }
         get { return _showChildren; }
      }

      public virtual string Href
      {
         get { return _href + _NetworkLink; }
         set { _href = value; }

      }

      public virtual string NetworkLink
      {
         get
         {
            return _NetworkLink;
         }
         set
         {
            // Makes the stored name always end in ".kml": "a.kml" stays as is, "a." becomes
            // "a.kml" and "a" becomes "a.kml". A null value throws.
            if (value.EndsWith(".kml"))
            {
               _NetworkLink = value;
            }
            else if (value.EndsWith("."))
            {
               _NetworkLink = value + "kml";
            }
            else
            {
               _NetworkLink = value + ".kml";
            }
         }
      }

      public bool Threaded
      {
         get
         {
            return _threaded;
         }
         set
         {
            _threaded = value;
         }
      }
   }
}
