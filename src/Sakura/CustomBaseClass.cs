/*
 * Empty serializable base class; CollapsableListItem derives from it.
 */
using System;

namespace Sakura {
  [Serializable]
  public class CustomBaseClass {
	}

}
