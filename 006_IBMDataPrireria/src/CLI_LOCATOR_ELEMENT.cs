/*
 * Two unsigned 32-bit values, pointed to from CLIENT_LOCATOR_INFO.pLocatorList.
 */
using System;

namespace IBM.Data {

unsafe internal struct CLI_LOCATOR_ELEMENT {
internal UInt32 uiLocatorValue;
internal UInt32 uiBitmask;
}}
