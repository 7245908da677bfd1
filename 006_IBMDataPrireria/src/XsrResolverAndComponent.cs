/*
 * Holds schema-repository components, each one the XML text of a schema stored as bytes together
 * with its identifiers and location, and resolves references between them while a schema is read.
 * IfxResolver is built over a list of IfxXsrComponent. The caller must set _currentComponent to
 * the component being read before any resolution, because both overrides throw when it is null.
 * ResolveUri records the base and relative URI it was asked for. GetEntity then looks for another
 * component whose schema location matches the absolute URI, the recorded relative string, or that
 * string resolved against the current component's folder, and returns that component's bytes as a
 * new stream.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using System.IO;

using IBM.Data.Prireria;

namespace IBM.Data.Prireria {
    /// <summary>
    ///   Represents an XML Schema Repository component - a blob in the 
    /// database
    /// </summary>
    internal sealed class IfxXsrComponent {
        internal long _objectId;
        internal string _objectSchema;
        internal string _objectName;
        internal string _targetNamespace;
        internal string _schemaLocation;
        internal long _componentId;
        /// <summary>
        /// The component's XML text as bytes, which ComponentAsStream hands out as a stream.
        /// </summary>
        internal byte[] _component;
        /// <summary>
        /// The component's kind. A value starting with "P" marks the primary document, as
        /// IsPrimaryDoc tests.
        /// </summary>
        internal string _hType;
        /// <summary>
        /// Becomes true once ComponentAsStream has been read, and is not cleared in this class.
        /// </summary>
        internal bool _bConsumed;

        internal IfxXsrComponent(
            long objectId,
            string objectSchema,
            string objectName,
            string targetNamespace,
            string schemaLocation,
            long componentId,
            byte[] component,
            string hType) {

            _objectId = objectId;
            _objectSchema = objectSchema;
            _objectName = objectName;
            _targetNamespace = targetNamespace;
            _schemaLocation = schemaLocation;
            _componentId = componentId;
            _component = component;
            _hType = hType;
            _bConsumed = false;
        }

        /// <summary>
        ///   Returns the component as a stream/xml reader
        /// </summary>
        /// <remarks>
        ///   The stream contains the XML text of the component
        /// </remarks>
        public Stream ComponentAsStream {
            // Each get returns a new MemoryStream positioned at the start, so the same bytes can
            // be read again, and marks the component as consumed.
            get {
                _bConsumed = true;
                return new MemoryStream(_component);
            }
        }

        /// <summary>
        /// A null type counts as not primary. The test is case-sensitive, so a type starting with
        /// "p" is also not primary.
        /// </summary>
        public bool IsPrimaryDoc() {
            if (_hType != null && _hType.StartsWith("P"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Joins the type, id, schema, name, namespace and location with commas. Null fields are
        /// concatenated as empty text.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append(_hType + ", " + _objectId + "," + _objectSchema + "," +
                _objectName + ", " + _targetNamespace + ", " + _schemaLocation);
            return sb.ToString();
        }
    }

    internal sealed class IfxResolver : XmlUrlResolver {
        /// <summary>
        /// The components to search. The list may include the current component, which GetEntity
        /// skips by its component id.
        /// </summary>
        ArrayList _xsrComponentList = null;
        /// <summary>
        /// The component being parsed. The caller must set it before resolution starts, or
        /// ResolveUri and GetEntity throw.
        /// </summary>
        internal IfxXsrComponent _currentComponent = null;
        internal Uri _currentBaseUri = null;
        /// <summary>
        /// The relative reference recorded by the last ResolveUri call. GetEntity reuses it in its
        /// second and third tests, so GetEntity relies on ResolveUri having run first for the same
        /// reference.
        /// </summary>
        internal string _currentRelativeUriString = null;

        internal IfxResolver(
            ArrayList xsrComponentList) {
            _xsrComponentList = xsrComponentList;
        }

        public override Uri ResolveUri(Uri baseUri, string relativeUri) {
            if (IfxTrace.IsTraceOn()) {
                IfxTrace.PDEntry(446891269u);
            }
            if (_currentComponent == null)
                throw ADP.ArgumentNull("Current Component");
            _currentBaseUri = baseUri;
            _currentRelativeUriString = relativeUri;
            if (IfxTrace.IsTraceOn()) {
                IfxTrace.PDExit(446891269u, 0, 0ul);
            }
            return base.ResolveUri(baseUri, relativeUri);
        }


        /// <summary>
        /// Returns the first other component that passes one of three tests, tried in order. Throws
        /// an XmlException naming the URI when no component passes.
        /// </summary>
        public override object GetEntity(
            Uri absoluteUri,
            string role,
            Type ofObjectToReturn) {

            ulong traceFlags = 0ul;
            if (IfxTrace.IsTraceOn()) {
                IfxTrace.PDEntry(446891268u);
            }
            if (_currentComponent == null)
                throw ADP.ArgumentNull("Current Component");
            if (_xsrComponentList == null)
                throw ADP.ArgumentNull("xsrComponentList");
            short foundEntity = 0;
            // Components are checked in list order, so when locations are duplicated the earliest
            // matching component wins.
            foreach (IfxXsrComponent component in _xsrComponentList) {
                // Skipping the current component keeps a schema from resolving to itself.
                if (component._componentId == _currentComponent._componentId)
                    continue;
                if (IfxTrace.IsTraceOn()) {
                    IfxTrace.PDData1(446891269u, 10u, 6u, 0,
                        component._schemaLocation);
                }
                // Test 1 is an exact, case-sensitive match against the absolute URI the XML reader
                // resolved.
                if (string.Compare(component._schemaLocation,
                    absoluteUri.AbsoluteUri, false) == 0) {
                    if (IfxTrace.IsTraceOn()) {
                        traceFlags |= 1ul;
                    }
                    foundEntity = 1;
                }
                else if (String.Compare(component._schemaLocation,
                    _currentRelativeUriString, false) == 0) {
                    if (IfxTrace.IsTraceOn()) {
                        traceFlags |= 2ul;
                    }
                    foundEntity = 2;
                }
                else {
                    string baseLocation = _currentComponent._schemaLocation;
                    Uri newUri;
                    // The base is the location's folder, up to and with its last slash. A location
                    // with no slash, or whose folder is not an absolute URI, gives no base to
                    // resolve against, so this third test is simply not passed.
                    if (Uri.TryCreate(baseLocation.Substring(0, baseLocation.LastIndexOf("/") + 1), UriKind.Absolute, out newUri)) {
                        Uri tapuri = base.ResolveUri(
                            newUri, _currentRelativeUriString);
                        if (String.Compare(component._schemaLocation,
                            tapuri.AbsoluteUri, true) == 0) {
                            if (IfxTrace.IsTraceOn()) {
                                traceFlags |= 4ul;
                            }
                            foundEntity = 3;
                        }
                    }
                }
                // Passing any test ends the search with this component's bytes.
                if (foundEntity > 0) {
                    if (IfxTrace.IsTraceOn()) {
                        IfxTrace.PDExit(446891268u, 0, traceFlags);
                    }
                    return component.ComponentAsStream;
                }
                continue;
            }
            if (IfxTrace.IsTraceOn()) {
                IfxTrace.PDExit(446891268u, 0, traceFlags);
            }
            // Reached when nothing matches, which includes an empty list or a list holding only
            // the current component.
            throw new XmlException("Schema component not found: " +
                absoluteUri.AbsoluteUri);
        }

    }

}
