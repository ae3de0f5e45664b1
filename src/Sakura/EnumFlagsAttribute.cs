using UnityEngine;

namespace Sakura {
	public class EnumFlagsAttribute : PropertyAttribute {
    /// <summary>
    /// The parameterless constructor sets -1, a value that cannot be a real count of buttons.
    /// </summary>
    public int buttonsPerRow;

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumFlagsAttribute"/> class.
    /// </summary>
    public EnumFlagsAttribute() { buttonsPerRow = -1; }

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumFlagsAttribute"/> class.
    /// <para>Set the number of buttons per row.</para>
    /// </summary>
    public EnumFlagsAttribute(int buttonsPerRow) { this.buttonsPerRow = buttonsPerRow; }
  }
	
}
