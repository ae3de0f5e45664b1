/*
 * Declares the list of available stencils, its initialization, and selection either by instance or
 * by list index.
 */
using System.Collections.Generic;

public interface IStencilsManager {

	List<IStencilSettings> AvailableStencils { get; }

	void InitializeStencils();
	void SetSelectedStencil(IStencilSettings newSelectedStencil);
	void SetSelectedStencil(int availableIndex);

}
