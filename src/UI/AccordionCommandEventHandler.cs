/*
 * Handler signature receiving a single BriefComponentInfo argument named command.
 */
using DevExpress.XtraEditors;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.UI
{
	public delegate void AccordionCommandEventHandler(BriefComponentInfo command);
}
