/*
 * FluentValidation rules checked before a visit is published: required fields on the request, a
 * well-formed medic email, and per-item rules for resources and poll questions.
 */
using FluentValidation;
using VisitaVirtual.DTOs;

namespace VisitaVirtual.Validators {
	public class VisitValidator : AbstractValidator<PublishVisitRequest>{
		public VisitValidator() {
			RuleFor(x => x.visitId).NotEmpty();
			// For a DateTime, NotEmpty rejects the default value, so an unset startsAt or
			// expiresAt fails.
			RuleFor(x => x.startsAt).NotEmpty();
			RuleFor(x => x.expiresAt).NotEmpty();
			RuleFor(x => x.accountId).NotEmpty();
			RuleFor(x => x.accountName).NotEmpty();
			RuleFor(x => x.logoUrl).NotEmpty();
			RuleFor(x => x.agentId).NotEmpty();
			RuleFor(x => x.agentName).NotEmpty();
			RuleFor(x => x.medicId).NotEmpty();
			RuleFor(x => x.medicLastName).NotEmpty();
			RuleFor(x => x.medicEmail).NotEmpty().EmailAddress();
			// At least one required resource is needed, while optionalResources and questions have
			// no such rule, so empty arrays for them pass.
			RuleFor(x => x.resources).NotEmpty();
			RuleForEach(x => x.resources).SetValidator(new ResourceValidator());
			RuleForEach(x => x.optionalResources).SetValidator(new ResourceValidator());
			RuleForEach(x => x.questions).SetValidator(new PollQuestionValidator());
		
		}
	}

	public class ResourceValidator : AbstractValidator<Resource> {
		public ResourceValidator() {
			RuleFor(x => x.resourceId).NotEmpty();
			RuleFor(x => x.productId).NotEmpty();
			RuleFor(x => x.name).NotEmpty();
			RuleFor(x => x.url).NotEmpty();
		}
	}

	public class PollQuestionValidator : AbstractValidator<PollQuestion> {
		public PollQuestionValidator() {
			RuleFor(x => x.questionId).NotEmpty();
			RuleFor(x => x.question).NotEmpty();
			// Rejects numeric values that are not defined members, such as a questionType of 7.
			RuleFor(x => x.questionType).IsInEnum();
		}
	}


}
